/*
 * Code-behind for a XAML content view that only loads its markup.
 */
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    public partial class SetItemView : ContentView
    {
        public SetItemView()
        {
            // Builds the controls declared in XAML; they exist only after this call.
            InitializeComponent();
        }
    }
}
