namespace Next.Droid.WebViewClients
{
    /// <summary>
    /// The events of a CMS web view: an error, the end of loading and a tapped link.
    /// </summary>
    public interface ICMSWebViewListener
    {
        void DidError();

        void DidFinishLoading();

        void ItemSelected(string url);
    }
}
