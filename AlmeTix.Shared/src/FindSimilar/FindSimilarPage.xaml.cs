/*
 * Code-behind for a XAML-compiled content page that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.FindSimilar
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FindSimilarPage : ContentPage
	{
		public FindSimilarPage()
		{
			InitializeComponent();
		}
	}
}
