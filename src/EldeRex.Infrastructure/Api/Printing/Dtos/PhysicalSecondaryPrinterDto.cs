using System;

namespace EldeRex.Infrastructure.Api.Printing.Dtos;

/// <summary>
/// Data Transfer Object representing a physical device associated with a branch secondary printer.
/// </summary>
public record PhysicalSecondaryPrinterDto
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PhysicalSecondaryPrinterDto"/> class.
    /// </summary>
    /// <param name="Id">Unique identifier of the physical device.</param>
    /// <param name="BranchSecondaryPrinterId">Identifier of the parent branch secondary printer.</param>
    /// <param name="PhysicalPrinterName">Name of the physical device.</param>
    /// <param name="DeviceId">Physical device identifier (e.g., serial number or hardware ID).</param>
    public PhysicalSecondaryPrinterDto(
        int Id,
        int BranchSecondaryPrinterId,
        string PhysicalPrinterName,
        string DeviceId)
    {
        // The parameters share the property names, so this. is required. Without it, each
        // parameter would be assigned to itself and the properties would stay at their defaults.
        this.Id = Id;
        this.BranchSecondaryPrinterId = BranchSecondaryPrinterId;
        this.PhysicalPrinterName = PhysicalPrinterName;
        this.DeviceId = DeviceId;
    }

    /// <summary>
    /// Unique identifier of the physical device.
    /// </summary>
    public int Id { get; init; }

    /// <summary>
    /// Identifier of the parent branch secondary printer.
    /// </summary>
    public int BranchSecondaryPrinterId { get; init; }

    /// <summary>
    /// Name of the physical device.
    /// </summary>
    public string PhysicalPrinterName { get; init; }

    /// <summary>
    /// Physical device identifier (e.g., serial number or hardware ID).
    /// </summary>
    public string DeviceId { get; init; }

    /// <summary>
    /// Deconstructs the DTO into its components.
    /// </summary>
    public void Deconstruct(
        out int Id,
        out int BranchSecondaryPrinterId,
        out string PhysicalPrinterName,
        out string DeviceId)
    {
        // A record with an explicit constructor gets no generated Deconstruct, so this one enables
        // var (id, printerId, name, deviceId) = dto. Keep its order in step with the constructor.
        Id = this.Id;
        BranchSecondaryPrinterId = this.BranchSecondaryPrinterId;
        PhysicalPrinterName = this.PhysicalPrinterName;
        DeviceId = this.DeviceId;
    }
}
