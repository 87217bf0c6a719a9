using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace AlmeTix.Shared.Homepage.SocialBar
{
    /// <summary>
    /// A centred row of 22pt social icons, 20pt apart; a tap runs SocialButtonTapped with the
    /// tapped SocialBarButton.
    /// </summary>
    public class SocialBarControl : ContentView
    {
        public static readonly BindableProperty SocialButtonsProperty = BindableProperty.Create(
            nameof(SocialButtons), typeof(IReadOnlyList<SocialBarButton>), typeof(SocialBarControl), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SocialBarControl)bindable).BuildButtons());

        public static readonly BindableProperty SocialButtonTappedProperty = BindableProperty.Create(
            nameof(SocialButtonTapped), typeof(ICommand), typeof(SocialBarControl));

        private readonly StackLayout _row = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 20,
            Padding = new Thickness(0, 16),
        };

        public SocialBarControl()
        {
            Content = _row;
        }

        public IReadOnlyList<SocialBarButton> SocialButtons
        {
            get => (IReadOnlyList<SocialBarButton>)GetValue(SocialButtonsProperty);
            set => SetValue(SocialButtonsProperty, value);
        }

        public ICommand SocialButtonTapped
        {
            get => (ICommand)GetValue(SocialButtonTappedProperty);
            set => SetValue(SocialButtonTappedProperty, value);
        }

        private void BuildButtons()
        {
            _row.Children.Clear();
            if (SocialButtons == null)
            {
                return;
            }

            foreach (var button in SocialButtons)
            {
                var image = new Image
                {
                    Source = button.ImageUrl,
                    WidthRequest = 22,
                    HeightRequest = 22,
                    Aspect = Aspect.Fill,
                    VerticalOptions = LayoutOptions.Center,
                };
                AutomationProperties.SetName(image, button.Platform.ToString());
                var tapped = button;
                image.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => SocialButtonTapped?.Execute(tapped)),
                });
                _row.Children.Add(image);
            }
        }
    }
}
