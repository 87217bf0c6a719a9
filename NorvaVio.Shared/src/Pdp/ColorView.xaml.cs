/*
 * A Xamarin.Forms view whose layout comes from its XAML markup.
 */
using Xamarin.Forms;

namespace NorvaVio.Shared.Pdp
{
	public partial class ColorView : ContentView
	{
		public ColorView()
		{
			// Loads the XAML-declared children; named elements exist only after this.
			InitializeComponent();
		}
	}
}
