namespace TelmeZo.Infrastructure
{
    /// <summary>
    /// Which form of the app runs: set to Phone or Tablet at start-up from the device.
    /// </summary>
    public enum AppMode
    {
        Normal,
        Phone,
        Tablet,
        Dynamic,
        Customer,
        Consumer
    }
}
