namespace TelmeZo.Infrastructure
{
    /// <summary>
    /// The onboarding prompt's view, told to close after either tap.
    /// </summary>
    public interface IOnBoardView
    {
        void didClose();
    }
}
