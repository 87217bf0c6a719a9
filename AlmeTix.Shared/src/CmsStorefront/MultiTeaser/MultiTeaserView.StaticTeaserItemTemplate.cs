/*
 * Builds the item view for a multi-teaser: each item is a stack of a title label and a
 * call-to-action label, bound by property name to the item's CmsModuleItem data. A tap anywhere on
 * the item runs the ItemTappedCommand of the nearest ancestor MultiTeaserViewModel and passes the
 * tapped item as the parameter.
 */
using Com.Steepshot.Utils;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsStorefront.MultiTeaser;
using AlmeTix.Shared.MobileUtils;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static AlmeTix.Shared.BusinessServices.WebServices.Imaging.IQFImageSizingMapping;
using static AlmeTix.Shared.CmsContent.CmsRenderUtil;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        /// <summary>
        /// The template is static and shared, but it calls CreateTeaserItem once per item, so each
        /// item gets its own labels and gesture.
        /// </summary>
        public static readonly DataTemplate TeaserItemTemplate = new DataTemplate(CreateTeaserItem);

        public MultiTeaserView()
        {
            InitializeComponent();
        }

        private static object CreateTeaserItem()
        {
            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, nameof(CmsModuleItem.TeaserTitle));

            var callToActionLabel = new Label();
            callToActionLabel.SetBinding(Label.TextProperty, nameof(CmsModuleItem.CallToActionLabel));
            callToActionLabel.SetBinding(IsVisibleProperty, nameof(CmsModuleItem.CallToActionVisible));

            var tapGesture = new TapGestureRecognizer();
            // The item has no command of its own; it comes from the nearest ancestor whose
            // binding context is a MultiTeaserViewModel.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                nameof(MultiTeaserViewModel.ItemTappedCommand),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MultiTeaserViewModel))));
            // The "." path binds the item's whole binding context, so the command receives the
            // tapped CmsModuleItem itself.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var layout = new StackLayout
            {
                Children = { titleLabel, callToActionLabel }
            };
            // The gesture sits on the layout rather than on a label, so a tap anywhere in the item
            // counts.
            layout.GestureRecognizers.Add(tapGesture);
            return layout;
        }
    }
}
