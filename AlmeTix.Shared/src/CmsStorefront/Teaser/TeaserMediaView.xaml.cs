/*
 * A Xamarin.Forms view, laid out in XAML, that carries one CMS module item as a bindable property
 * for its markup and its parent to bind to.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.Teaser
{
    public partial class TeaserMediaView : ContentView
    {
        /// <summary>
        /// Defaults to null and binds two-way unless a binding sets its own mode, so changes made
        /// here flow back to the source.
        /// </summary>
        public static readonly BindableProperty ModuleItemProperty = BindableProperty.Create(nameof(ModuleItem), typeof(CmsContent.Module.CmsModuleItem), typeof(TeaserMediaView), null, BindingMode.TwoWay);

        public CmsContent.Module.CmsModuleItem ModuleItem
        {
            get
            {
                return (CmsContent.Module.CmsModuleItem)GetValue(ModuleItemProperty);
            }
            set
            {
                SetValue(ModuleItemProperty, value);
            }
        }

        public TeaserMediaView()
        {
            // Builds the XAML-declared children; they don't exist until this runs.
            InitializeComponent();
        }
    }
}
