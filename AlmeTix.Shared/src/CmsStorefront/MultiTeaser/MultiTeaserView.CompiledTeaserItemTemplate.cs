/*
 * Builds the per-item view for the multi-teaser, a 250-wide vertical stack of media and text whose
 * bindings resolve against each module item. Tapping the stack runs the ItemTappedCommand of the
 * nearest ancestor whose binding context is a MultiTeaserViewModel, passing the item itself.
 * Styles and a converter are read from application resources by key when each item view is built.
 */
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsStorefront.HorizontalContent;
using AlmeTix.Shared.CmsStorefront.MvvmModels;
using AlmeTix.Shared.Common;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiTeaserView : ContentView
    {
        private DataTemplate CreateTeaserItemTemplate()
        {
            // The factory runs once per item view created, so every item gets its own controls and
            // tap recognizer.
            return new DataTemplate(() =>
            {
                var stackLayout = new StackLayout
                {
                    WidthRequest = 250
                };

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The relative source looks past the item's binding context up to the view model;
                // without it the path would be looked up on the item.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding
                {
                    Source = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MultiTeaserViewModel)),
                    Path = nameof(MultiTeaserViewModel.ItemTappedCommand)
                });
                // The path "." passes the item bound to this view as the command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding
                {
                    Path = "."
                });
                stackLayout.GestureRecognizers.Add(tapGestureRecognizer);

                var teaserMedia = new Teaser.TeaserMediaView();
                teaserMedia.SetBinding(Teaser.TeaserMediaView.ModuleItemProperty, new Binding
                {
                    Path = "."
                });
                stackLayout.Children.Add(teaserMedia);

                var teaserText = new Teaser.TeaserText
                {
                    Padding = new Thickness(8, 0),
                    VerticalOptions = LayoutOptions.End
                };

                // The text block's visibility comes from the title through the converter
                // registered under this key.
                teaserText.SetBinding(IsVisibleProperty, new Binding
                {
                    Converter = (IValueConverter)App.Current.Resources["IsStringNotNullOrEmptyConverter"],
                    Path = nameof(CmsModuleItem.TeaserTitle)
                });

                teaserText.SetBinding(Teaser.TeaserText.TitleProperty, new Binding
                {
                    Path = nameof(CmsModuleItem.TeaserTitle)
                });
                // Styles are assigned directly rather than bound, so every item shares the same
                // resource instance.
                teaserText.TitleStyle = (Style)App.Current.Resources["TeaserTitleLabelStyle"];

                teaserText.SetBinding(Teaser.TeaserText.CallToActionProperty, new Binding
                {
                    Path = nameof(CmsModuleItem.CallToActionLabel)
                });
                teaserText.SetBinding(Teaser.TeaserText.CallToActionVisibleProperty, new Binding
                {
                    Path = nameof(CmsModuleItem.CallToActionVisible)
                });
                teaserText.CallToActionStyle = (Style)App.Current.Resources["CallToActionStyle"];

                stackLayout.Children.Add(teaserText);

                return stackLayout;
            });
        }
    }
}
