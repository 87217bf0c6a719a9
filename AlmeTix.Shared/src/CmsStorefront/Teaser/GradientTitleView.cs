using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.Teaser
{
    /// <summary>
    /// A teaser's title and call to action laid over the bottom of its picture, on a gradient that
    /// runs from clear at the top to dark at the bottom.
    /// </summary>
    public class GradientTitleView : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            nameof(Title), typeof(string), typeof(GradientTitleView));

        public static readonly BindableProperty CallToActionProperty = BindableProperty.Create(
            nameof(CallToAction), typeof(string), typeof(GradientTitleView));

        public static readonly BindableProperty CallToActionVisibleProperty = BindableProperty.Create(
            nameof(CallToActionVisible), typeof(bool), typeof(GradientTitleView), false);

        public GradientTitleView()
        {
            Background = new LinearGradientBrush(new GradientStopCollection
            {
                new GradientStop(Color.FromHex("#00000000"), 0f),
                new GradientStop(Color.FromHex("#CC000000"), 1f)
            }, new Point(0, 0), new Point(0, 1));

            var text = new TeaserText { VerticalOptions = LayoutOptions.End, Margin = new Thickness(16, 8) };
            text.SetBinding(TeaserText.TitleProperty, new Binding(nameof(Title), source: this));
            text.SetBinding(TeaserText.CallToActionProperty, new Binding(nameof(CallToAction), source: this));
            text.SetBinding(TeaserText.CallToActionVisibleProperty, new Binding(nameof(CallToActionVisible), source: this));
            Content = text;
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string CallToAction
        {
            get => (string)GetValue(CallToActionProperty);
            set => SetValue(CallToActionProperty, value);
        }

        public bool CallToActionVisible
        {
            get => (bool)GetValue(CallToActionVisibleProperty);
            set => SetValue(CallToActionVisibleProperty, value);
        }
    }
}
