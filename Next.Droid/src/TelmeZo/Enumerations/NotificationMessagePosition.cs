namespace TelmeZo.Enumerations
{
    /// <summary>
    /// Where a notification box is shown.
    /// </summary>
    public enum NotificationMessagePosition
    {
        Position_Top
    }
}
