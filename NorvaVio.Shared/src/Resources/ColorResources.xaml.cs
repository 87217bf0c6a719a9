using System.Linq;
using AlmeTix.Shared.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorResources : BaseColorResources
    {
        public ColorResources()
        {
            InitializeComponent();

            // The XAML's colours are moved up into this dictionary: an indexer lookup, such as
            // Application.Current.Resources[key] once this dictionary is merged into the app's,
            // looks only one merged dictionary down.
            var colors = MergedDictionaries.SelectMany(dictionary => dictionary).ToList();
            MergedDictionaries.Clear();
            foreach (var color in colors)
            {
                Add(color.Key, color.Value);
            }

            // Called once here; a second call would add the same keys again, and
            // ResourceDictionary.Add throws on a duplicate key.
            AfterInitialize();
        }

        public override void AfterInitialize()
        {
            base.AfterInitialize();

            // Several keys share one base colour, e.g. out-of-stock and unavailable both map to
            // ErrorMainColor.
            Add("DelayedTextColor", WarningMainColor);
            Add("OutOfStockTextColor", ErrorMainColor);
            Add("UnavailableTextColor", ErrorMainColor);
            Add("InStockTextColor", SuccessMainColor);
            Add("DiscountedColor", OtherSaleColor);
            Add("BrandedMarkdownColor", OtherMarkdownColor);

            // These keys use the "Colour" spelling, and lookups must match it exactly.
            Add("HomeSubscribePrimaryTextColour", TextPrimaryColor);
            Add("HomeSubscribeSecondaryTextColour", TextSecondaryColor);
            Add("HomeSubscribeErrorTextColour", ErrorMainColor);
            Add("HomeSubscribeHyperlinkTextColour", PrimaryDarkColor);
        }
    }
}
