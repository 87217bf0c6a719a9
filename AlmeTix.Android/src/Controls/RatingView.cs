/*
 * Draws a horizontal row of five star images from a decimal rating, with each star full, half or
 * empty. Setting Rating rebuilds all the star views. Star drawables are looked up by name. Half
 * stars are mirrored when the session's selected language is right-to-left. The session comes from
 * the shared service container when the view is built.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using System;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Controls
{
    public class RatingView : LinearLayout
    {
        private const string _starFull = "star_full";
        private const string _starHalf = "star_half";
        private const string _starEmpty = "star_empty";
        private decimal? _rating;
        private readonly IClientSession _clientSession;

        public decimal? Rating
        {
            get => _rating;
            set
            {
                // A null rating is stored as 0, so after any set the getter returns a value, and a
                // null rating draws no stars.
                _rating = value ?? 0;
                UpdateUi();
            }
        }

        public RatingView(Context context) : base(context)
        {
            _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        }

        public RatingView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        }

        private void AddStarImageView(string starType)
        {
            var starView = new ImageView(Context);
            // Finds the drawable by name at runtime; a name with no match gives id 0.
            var resourceId = Resources.GetIdentifier(starType, "drawable", Context.PackageName);
            starView.SetBackgroundResource(resourceId);

            var layoutParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)
            {
                MarginEnd = 5
            };

            if (starType == _starHalf && _clientSession.Country?.SelectedLanguage?.IsRightToLeft == true)
            {
                // Mirrors the half star so that its filled half faces the reading direction.
                starView.RotationY = 180;
            }

            AddView(starView, layoutParams);
        }

        private void UpdateUi()
        {
            RemoveAllViews();

            // A rating of zero or below leaves the row empty; any value of 5 or more gives five
            // full stars.
            if (_rating > 0)
            {
                for (var i = 1; i <= 5; i++)
                {
                    // Stars up to the rating are full. Math.Round on decimals rounds halves to
                    // even, so the half-star test has two branches. 2.5 rounds to 2 and matches
                    // the first branch at i = 3 (2 == 3 - 1 and 2.5 == 3 - 0.5). 3.5 and 3.7 round
                    // to 4 and match the second at i = 4. 3.2 rounds to 3 and matches neither,
                    // giving 3 full and 2 empty stars.
                    if (i <= _rating)
                    {
                        // Full Star
                        AddStarImageView(_starFull);
                    }
                    else if ((Math.Round(_rating ?? 0) == i - 1 && i - 0.5m == _rating)
                        || (Math.Round(_rating ?? 0) == i && Math.Round(_rating ?? 0) >= _rating))
                    {
                        // Half Star
                        AddStarImageView(_starHalf);
                    }
                    else
                    {
                        // Empty Star
                        AddStarImageView(_starEmpty);
                    }
                }
            }
        }
    }
}
