/*
 * Xamarin.Forms view whose content is built entirely from its paired XAML markup.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.SocialBar
{
    public partial class SocialBarModuleView : ContentView
    {
        public SocialBarModuleView()
        {
            // Must run first, because elements named in the XAML are unset before it.
            InitializeComponent();
        }
    }
}
