/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in XAML.
 */
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Pdp;

public partial class SetItemProductInfoView : Xamarin.Forms.ContentView {
	public SetItemProductInfoView ()
	{
		// Loads the XAML-declared children; named elements stay unset until this runs.
		InitializeComponent ();
	}
}
