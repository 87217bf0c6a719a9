using Xamarin.Forms;

namespace AlmeTix.Shared.CmsControl
{
    /// <summary>
    /// Page of a CmsPreviewViewModel: the previewed page's modules, scrollable.
    /// </summary>
    public class CmsPreviewPage : ContentPage
    {
        public CmsPreviewPage()
        {
            var content = new CmsContentView().Content;
            content.SetBinding(BindingContextProperty, nameof(CmsPreviewViewModel.Content));
            Content = new ScrollView { Content = content };
        }
    }
}
