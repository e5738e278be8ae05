/*
 * Notification kinds, numbered from zero in declaration order since no explicit values are given.
 */
namespace EldeRex.Infrastructure.ViewModel;

public enum NotificationType
{
    Success,
    Warning,
    Error,
    Info,
    Print
}
