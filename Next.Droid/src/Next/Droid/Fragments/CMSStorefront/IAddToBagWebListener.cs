namespace Next.Droid.Fragments.CMSStorefront
{
    /// <summary>
    /// Hears the storefront web page: its add-to-bag messages (from the page's script) and the end
    /// of each page load (from CMSWebViewClient).
    /// </summary>
    public interface IAddToBagWebListener
    {
        void AddToBagJavascriptCallback(string json);

        void PageFinishedLoading(string url);
    }
}
