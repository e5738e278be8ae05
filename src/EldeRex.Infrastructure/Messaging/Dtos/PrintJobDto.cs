namespace EldeRex.Infrastructure.Messaging.Dtos;

/// <summary>
/// One print job as it arrives on the device's queue. CreationDate is the job's stamp, matched
/// against the creation and modify times of the order's lines.
/// </summary>
public sealed record PrintJobDto(
    long PrintingOrderId,
    long BranchOrderHeaderId,
    string? Lang,
    int CashDrawerId,
    DateTime CreationDate,
    decimal? Change,
    string? CreatedStaffUserName);
