namespace TelmeZo.Services.Interfaces
{
    /// <summary>
    /// A short vibration to acknowledge a key press or an error.
    /// </summary>
    public interface IHapticFeedbackService
    {
        void Pulse();
    }
}
