/*
 * Builds, in code, the visual tree for a horizontally scrolling teaser collection: a stack with a
 * bound title label above a horizontal scroll of items, each item made by the nested item
 * template. Spacing, margins, title and items all come from bindings on the data context. Each
 * item grid stacks a media view under a gradient title and sends taps to ItemTappedCommand on the
 * nearest ancestor bound to a MultiTeaserViewModel, passing the item.
 */
using AlmeTix.Shared.CmsStorefront.Teaser;
using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser;

public partial class MultiTeaserView : ContentView
{
	public MultiTeaserView()
	{
		InitializeComponent();
	}

	private sealed partial class CollectionTemplate
	{
		internal object LoadDataTemplate()
		{
			var layout = new StackLayout();
			layout.SetBinding(View.MarginProperty, "Margin");
			layout.SetBinding(Layout.PaddingProperty, "Padding");

			var titleLabel = new Label
			{
				FontFamily = (string)FindResource("FontMedium")
			};
			titleLabel.SetBinding(Label.TextProperty, "CollectionTitle");
			var fontSize = new DynamicFontSizeExtension { Size = 16d };
			// The cast makes ProvideValue return a BindingBase, which is applied as the font size
			// binding.
			titleLabel.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<BindingBase>)fontSize).ProvideValue(null));
			layout.Children.Add(titleLabel);

			var scrollView = new ScrollView
			{
				Orientation = ScrollOrientation.Horizontal,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Never
			};

			var itemsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
			itemsLayout.SetBinding(StackLayout.SpacingProperty, "HorizontalSpacing");
			itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Items");
			// Passing the factory method means a new grid is built for each item in Items.
			BindableLayout.SetItemTemplate(itemsLayout, new DataTemplate(new TeaserItemTemplate().LoadDataTemplate));

			scrollView.Content = itemsLayout;
			layout.Children.Add(scrollView);
			return layout;
		}

		private object FindResource(string key)
		{
			// Resources on root win; the application's dictionary is the fallback.
			if (root?.Resources != null && root.Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}

		internal sealed class TeaserItemTemplate
		{
			internal object LoadDataTemplate()
			{
				var grid = new Grid { WidthRequest = 250d };
				// One auto row means the media view and title view share the same cell and
				// overlap.
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var tapGesture = new TapGestureRecognizer();
				tapGesture.SetBinding(
					TapGestureRecognizer.CommandProperty,
					new Binding(
						"ItemTappedCommand",
						source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MultiTeaserViewModel))));
				// "." binds the tapped item itself as the command parameter.
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				grid.GestureRecognizers.Add(tapGesture);

				var mediaView = new TeaserMediaView();
				mediaView.SetBinding(TeaserMediaView.ModuleItemProperty, ".");
				grid.Children.Add(mediaView);

				var titleView = new GradientTitleView();
				titleView.SetBinding(GradientTitleView.TitleProperty, "TeaserTitle");
				titleView.SetBinding(GradientTitleView.CallToActionProperty, "CallToActionLabel");
				titleView.SetBinding(GradientTitleView.CallToActionVisibleProperty, "CallToActionVisible");
				// End pins the title to the bottom of the shared cell, over the media.
				titleView.VerticalOptions = LayoutOptions.End;
				grid.Children.Add(titleView);

				return grid;
			}
		}
	}
}
