using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Plp
{
    [XamlFilePath("Plp/PlpDefaultItemView.xaml")]
    public partial class PlpDefaultItemView : AlmeTix.Shared.Plp.ItemView.BasePlpItemView
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private AlmeTix.Shared.Plp.ItemView.BasePlpItemView Root;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private AlmeTix.Shared.Controls.ImageCarousel MainCarouselView;
        public PlpDefaultItemView()
        {
            InitializeComponent();
        }
    }
}
