/*
 * Builds the view for one teaser item: a two-row grid with media on top and title and
 * call-to-action text below, each bound to the item set as its binding context. A tap runs the
 * ItemTappedCommand of the nearest ancestor MultiTeaserViewModel and passes the item itself.
 * FindResource supplies the styles and converter, checking this view's resources before the
 * application's.
 */
using Xamarin.Forms;

using AlmeTix.Shared.CmsStorefront.Teaser;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Forms.MarkupExtensions;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        private View CreateItemView()
        {
            var itemGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            itemGrid.SetBinding(Element.AutomationIdProperty, new Binding("AutomationId"));

            var tapGesture = new TapGestureRecognizer();
            // The item's own binding context is the item, so the command is bound from the first
            // ancestor whose BindingContext is a MultiTeaserViewModel. The "." parameter binding
            // hands the tapped item to that command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                "ItemTappedCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MultiTeaserViewModel))));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            itemGrid.GestureRecognizers.Add(tapGesture);

            var mediaView = new TeaserMediaView();
            mediaView.SetBinding(TeaserMediaView.ModuleItemProperty, new Binding("."));

            var mediaContainer = new AspectRatioContentView
            {
                HorizontalOptions = LayoutOptions.Fill,
                Content = mediaView
            };
            Grid.SetRow(mediaContainer, 0);
            // The media's aspect ratio comes from each item, so items in the same view can have
            // different ratios.
            mediaContainer.SetBinding(AspectRatioContentView.AspectRatioProperty, new Binding("AspectRatio"));
            itemGrid.Children.Add(mediaContainer);

            var teaserText = new TeaserText
            {
                Margin = new Thickness(0, 8),
                TitleStyle = (Style)FindResource("CmsStorefrontTitleStyling"),
                CallToActionStyle = (Style)FindResource("CallToActionStyle")
            };
            Grid.SetRow(teaserText, 1);
            // The text row's visibility follows TeaserTitle through the converter resource.
            teaserText.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "TeaserTitle",
                converter: (IValueConverter)FindResource("IsStringNotNullOrEmptyConverter")));
            teaserText.SetValue(TeaserText.SpacingProperty, 8d);
            teaserText.SetBinding(TeaserText.TitleProperty, new Binding("TeaserTitle"));
            teaserText.SetBinding(TeaserText.CallToActionProperty, new Binding("CallToActionLabel"));
            teaserText.SetBinding(TeaserText.CallToActionVisibleProperty, new Binding("CallToActionVisible"));
            itemGrid.Children.Add(teaserText);

            return itemGrid;
        }

        /// <summary>
        /// Local Resources win over Application.Current.Resources for the same key. A key found in
        /// neither returns null, so the casts in CreateItemView give a null style or converter
        /// rather than throwing.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
