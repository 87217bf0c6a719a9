/*
 * Builds the header image row of the sizing guide. The constructor finds the image view in the
 * inflated item and immediately loads the given URL with Glide, so all content is fixed when the
 * holder is created. A listener shows the view when the load succeeds, and hides it and clears its
 * image when the load fails. A URL that is null, or that contains "holder" in any letter case,
 * hides the view without loading. A non-empty background colour is first expanded to #RRGGBB form
 * and then parsed by Android.
 */
using System;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Helpers;

namespace Next.Droid.Adapters.SizingGuide
{
    public class SizingGuideHeroImageViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        private View parent;

        private ResizableImageView heroimageView;

        public SizingGuideHeroImageViewHolder(View parent, string imageURL, string backgroundColor) : base(parent)
        {
            this.parent = parent;
            heroimageView = parent.FindViewById<ResizableImageView>(Resource.Id.heroImageView);
            CreateImageView(imageURL, backgroundColor);
        }

        private void CreateImageView(string imageURL, string backgroundColor)
        {
            if (imageURL != null && !imageURL.Contains("holder", StringComparison.OrdinalIgnoreCase)) 
            {
                GenericGlideRequestListener genericGlideRequestListener = new GenericGlideRequestListener();

                genericGlideRequestListener.SuccesAction = new Action(() =>
                    {
                        this.heroimageView.Visibility = ViewStates.Visible;
                    });

                genericGlideRequestListener.FailedAction = new Action(() =>
                    {
                        this.heroimageView.Visibility = ViewStates.Gone;
                        this.heroimageView.SetImageResource(Android.Resource.Color.Transparent);
                    });


                // A non-null but empty URL passes the outer check yet skips loading here. In that
                // case visibility stays as the layout set it, and the background colour below is
                // still applied. Loading is also skipped when the current activity is destroyed,
                // because the Glide request is tied to that activity.
                if (!string.IsNullOrEmpty(imageURL) && !Xamarin.Essentials.Platform.CurrentActivity.IsDestroyed)
                {

                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                        .Load(imageURL)
                        .Listener(genericGlideRequestListener)
                        .Into(this.heroimageView);
                }

                if (!string.IsNullOrEmpty(backgroundColor))
                {
                    heroimageView.SetBackgroundColor(Android.Graphics.Color.ParseColor(GenerateSixStringHex(backgroundColor)));
                }

            }

            else
            {
                this.heroimageView.Visibility = ViewStates.Gone;
                this.heroimageView.SetImageResource(Android.Resource.Color.Transparent);
            }
        }

        /// <summary>
        /// A three-character value has each character doubled and gets a '#' prefix, so "fa0"
        /// becomes "#ffaa00". Any other length just gets '#' prepended, and null yields white.
        /// </summary>
        private string GenerateSixStringHex(string Hex)
        {
            if (Hex == null) return "#FFFFFF";
            if (Hex.Length == 3)
            {
                string Shorthand_Hex = "#";

                foreach (var cAToFInHex in Hex)
                {
                    Shorthand_Hex += $"{cAToFInHex}{cAToFInHex}";
                }

                return Shorthand_Hex;
            }

            else
            {
                return $"#{Hex}";
            }

        }
    }
}
