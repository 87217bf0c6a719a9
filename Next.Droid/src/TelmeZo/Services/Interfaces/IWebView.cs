namespace TelmeZo.Services.Interfaces
{
    /// <summary>
    /// A page showing a web view: Back steps through the web view's own history before the page
    /// itself is left.
    /// </summary>
    public interface IWebView
    {
        bool HasHistoricNav();

        void NavigateBack();
    }
}
