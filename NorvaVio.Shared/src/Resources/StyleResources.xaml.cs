/*
 * Resource dictionary filled from its compiled XAML when constructed, also usable as
 * IStyleResources.
 */
using AlmeTix.Shared.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Resources;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StyleResources : ResourceDictionary, IStyleResources
{
    public StyleResources ()
	{
        // Without this call the dictionary stays empty.
        InitializeComponent();
	}
}
