using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// Five star images (star_full, star_half or star_empty) for a rating out of five, as the
    /// Android RatingView draws them. No value, or one of 0 or below, shows no stars.
    /// </summary>
    public class RatingView : ContentView
    {
        private const string StarFull = "star_full";
        private const string StarHalf = "star_half";
        private const string StarEmpty = "star_empty";

        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value), typeof(decimal?), typeof(RatingView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((RatingView)bindable).UpdateStars());

        private readonly StackLayout _stars = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5 };

        public RatingView()
        {
            Content = _stars;
        }

        public decimal? Value
        {
            get => (decimal?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private void UpdateStars()
        {
            _stars.Children.Clear();
            var rating = Value ?? 0;
            if (rating <= 0)
            {
                return;
            }

            var rounded = Math.Round(rating);
            for (var i = 1; i <= 5; i++)
            {
                if (i <= rating)
                {
                    AddStar(StarFull);
                }
                else if ((rounded == i - 1 && i - 0.5m == rating) || (rounded == i && rounded >= rating))
                {
                    AddStar(StarHalf);
                }
                else
                {
                    AddStar(StarEmpty);
                }
            }
        }

        private void AddStar(string star)
        {
            var image = new Image { Source = star };
            // In right-to-left languages the half star is mirrored, so its filled half faces the
            // start of the row.
            if (star == StarHalf && Ioc.Default.GetService<IClientSession>()?.Country?.SelectedLanguage?.IsRightToLeft == true)
            {
                image.RotationY = 180;
            }

            _stars.Children.Add(image);
        }
    }
}
