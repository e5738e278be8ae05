/*
 * Immutable record pairing a status string with a total TimeSpan duration; instances compare by
 * value.
 */
namespace EldeRex.Infrastructure.Api.Tenant.Dtos;

public sealed record ServerHealthDto(
    string Status,
    TimeSpan TotalDuration
);
