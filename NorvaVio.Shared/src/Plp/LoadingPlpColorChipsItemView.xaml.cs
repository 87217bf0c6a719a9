using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Plp.ItemView;

namespace NorvaVio.Shared.Plp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPlpColorChipsItemView : BasePlpItemView
    {
        public LoadingPlpColorChipsItemView()
        {
            InitializeComponent();
        }
    }
}
