/*
 * Builds the template for each teaser item in the multi-teaser view. Each item is an aspect-ratio
 * container holding an absolute layout, with the media filling it and a gradient title overlaid on
 * its lower part. Most bindings resolve against the item itself, while taps go to the ancestor
 * MultiTeaserViewModel's command.
 */
using Xamarin.Forms;

using AlmeTix.Shared.CmsStorefront.Teaser;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Effects;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
		private static DataTemplate CreateTeaserItemTemplate()
		{
			// The factory runs once per created item, so each item gets its own views and gesture
			// recognizer.
			return new DataTemplate(() =>
			{
				var itemView = new AspectRatioContentView();
				itemView.SetBinding(AspectRatioContentView.AspectRatioProperty, "AspectRatio");
				itemView.HorizontalOptions = LayoutOptions.Fill;

				var layout = new AbsoluteLayout();
				layout.SetBinding(Element.AutomationIdProperty, "AutomationId");
				layout.SetValue(AutomationProperties.IsInAccessibleTreeProperty, (bool?)true);
				layout.SetBinding(AutomationProperties.NameProperty, "AccessibilityText");
				layout.SetBinding(Accessibility.IsAccessibilityButtonProperty, "HasTarget");

				var tapGesture = new TapGestureRecognizer();
				// The item's own context has no command, so this binding looks up the nearest
				// ancestor whose BindingContext is a MultiTeaserViewModel.
				tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
					"ItemTappedCommand",
					source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MultiTeaserViewModel))));
				// "." passes the tapped item itself as the command parameter.
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				layout.GestureRecognizers.Add(tapGesture);

				var mediaView = new TeaserMediaView();
				AbsoluteLayout.SetLayoutFlags(mediaView, AbsoluteLayoutFlags.All);
				AbsoluteLayout.SetLayoutBounds(mediaView, new Rectangle(0d, 0d, 1d, 1d));
				mediaView.SetBinding(TeaserMediaView.ModuleItemProperty, ".");
				layout.Children.Add(mediaView);

				var titleView = new GradientTitleView();
				// With proportional flags, y=1 pins the overlay to the bottom edge, and its height
				// of 0.41 is a fraction of the item's height: 410 of 1000 units.
				AbsoluteLayout.SetLayoutBounds(titleView, new Rectangle(0d, 1d, 1d, 0.41));
				AbsoluteLayout.SetLayoutFlags(titleView, AbsoluteLayoutFlags.All);
				titleView.SetBinding(GradientTitleView.TitleProperty, "TeaserTitle");
				titleView.SetBinding(GradientTitleView.CallToActionProperty, "CallToActionLabel");
				titleView.SetBinding(GradientTitleView.CallToActionVisibleProperty, "CallToActionVisible");
				layout.Children.Add(titleView);

				itemView.Content = layout;
				return itemView;
			});
		}
	}
}
