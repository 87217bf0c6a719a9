/*
 * Fills this resource dictionary at run time from the XAML markup paired with its type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Resources
{
    public partial class PreVisionStyleResources : ResourceDictionary
    {
        private void __InitComponentRuntime()
        {
            // The type argument selects which embedded XAML is parsed into this instance.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::NorvaVio.Shared.Resources.PreVisionStyleResources));
        }
    }
}
