/*
 * Immutable record for one device: name, id, active flag and its configuration as an unparsed
 * string.
 */
namespace EldeRex.Infrastructure.Api.Tenant.Dtos;

public sealed record TenantDeviceDto(
    string DeviceName,
    string DeviceId,
    bool IsActive,
    string DeviceConfigJson
);
