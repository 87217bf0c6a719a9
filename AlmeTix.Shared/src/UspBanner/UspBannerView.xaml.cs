/*
 * Content view whose layout comes entirely from its compiled XAML.
 */
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.UspBanner;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UspBannerView : ContentView
{
	public UspBannerView()
	{
		// Without this call the XAML controls are never created.
		InitializeComponent();
	}
}
