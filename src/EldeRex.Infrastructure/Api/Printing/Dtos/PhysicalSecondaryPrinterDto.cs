using System;

namespace EldeRex.Infrastructure.Api.Printing.Dtos;

/// <summary>
/// Data Transfer Object representing a physical device associated with a branch secondary printer.
/// </summary>
/// <param name="Id">Unique identifier of the physical device.</param>
/// <param name="BranchSecondaryPrinterId">Identifier of the parent branch secondary printer.</param>
/// <param name="PhysicalPrinterName">Name of the physical device.</param>
/// <param name="DeviceId">Physical device identifier (e.g., serial number or hardware ID).</param>
public record PhysicalSecondaryPrinterDto(
    int Id,
    int BranchSecondaryPrinterId,
    string PhysicalPrinterName,
    string DeviceId);
