/*
 * Builds the data template for a teaser collection: a vertical stack holding a title label and a
 * CmsStackLayout. Both children bind to properties of a MultiTeaserViewModel binding context.
 * Converters, styles and the item template are looked up by resource key through FindResource each
 * time the template creates its content.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
	public partial class MultiTeaserView : ContentView
	{
		DataTemplate CreateTeaserCollectionTemplate()
		{
			return new DataTemplate(() =>
			{
				var container = new StackLayout();

				var titleLabel = new Label
				{
					Margin = new Thickness(16d, 5d, 0d, 10d)
				};
				titleLabel.SetBinding(Label.TextProperty, nameof(MultiTeaserViewModel.CollectionTitle));
				// Visibility is driven by CollectionTitle through the converter stored under the
				// IsStringNotNullOrEmptyConverter key.
				titleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
					nameof(MultiTeaserViewModel.CollectionTitle),
					converter: (IValueConverter)FindResource("IsStringNotNullOrEmptyConverter")));
				titleLabel.Style = (Style)FindResource("CmsStorefrontTitleStyling");
				container.Children.Add(titleLabel);

				var teaserLayout = new CmsStackLayout();
				teaserLayout.SetBinding(View.MarginProperty, nameof(MultiTeaserViewModel.Margin));
				teaserLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, nameof(MultiTeaserViewModel.Padding));
				teaserLayout.SetBinding(CmsStackLayout.HorizontalSpacingProperty, nameof(MultiTeaserViewModel.HorizontalSpacing));
				// VariableWidthValue goes through the PercentageValueConverter resource before it
				// reaches the layout's column width percentages.
				teaserLayout.SetBinding(CmsStackLayout.ColumnWidthPercentagesProperty, new Binding(
					nameof(MultiTeaserViewModel.VariableWidthValue),
					converter: (IValueConverter)FindResource("PercentageValueConverter")));
				teaserLayout.SetBinding(CmsStackLayout.VerticalSpacingProperty, nameof(MultiTeaserViewModel.VerticalSpacing));
				// The column count tracks TeaserCount.
				teaserLayout.SetBinding(CmsStackLayout.ColumnCountProperty, nameof(MultiTeaserViewModel.TeaserCount));
				// Each entry of Items is rendered with the shared ImageWithFooterDataTemplate
				// resource.
				teaserLayout.ItemTemplate = (DataTemplate)FindResource("ImageWithFooterDataTemplate");
				teaserLayout.SetBinding(CmsStackLayout.ItemsSourceProperty, nameof(MultiTeaserViewModel.Items));
				container.Children.Add(teaserLayout);

				return container;
			});
		}
	}
}
