/*
 * Xamarin.Forms content view whose layout is built from its XAML markup.
 */
using Xamarin.Forms;

namespace NorvaVio.Shared.Pdp
{
	public partial class ProductInfoView : ContentView
	{
		public ProductInfoView ()
		{
			// Builds the XAML-declared children; named elements are null before this runs.
			InitializeComponent ();
		}
	}
}
