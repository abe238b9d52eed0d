namespace EasyDirect.UI.PHTray;

/// <summary>
/// Severity of a tray notification.
/// </summary>
public enum NotificationTypes
{
    /// <summary>
    /// Defines Information
    /// </summary>
    Information,

    /// <summary>
    /// Defines Warning
    /// </summary>
    Warning,

    /// <summary>
    /// Defines Error
    /// </summary>
    Error
}
