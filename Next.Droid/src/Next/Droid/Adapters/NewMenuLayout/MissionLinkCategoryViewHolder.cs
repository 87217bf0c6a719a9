/*
 * Shows a storefront mission link as an image row. The constructor finds the image view and
 * forwards touch events with the row's current adapter position. Update loads the content's image
 * URL into that view through Glide.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.NewMenuLayout
{
    public class MissionLinkCategoryViewHolder : RecyclerView.ViewHolder
    {
        readonly ImageView _missionLinkImage;

        public MissionLinkCategoryViewHolder(View itemView, Action<int, object, EventArgs> categoryPressedAction) : base(itemView)
        {
            _missionLinkImage = itemView.FindViewById<ImageView>(Resource.Id.missionLinkImage);
            // This uses Touch rather than Click, so the callback is invoked for each touch event
            // the view receives, not only for a completed tap.
            itemView.Touch += (s, e) => categoryPressedAction(BindingAdapterPosition, s, e);
        }

        public void Update(StorefrontContent storefrontContent)
        {
            SetUpUi(storefrontContent);
        }

        void SetUpUi(StorefrontContent storefrontContent)
        {
            try
            {
                // When there is no image URL, no load is started and the view is left as it is.
                if(!string.IsNullOrEmpty(storefrontContent.Img))
                {
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                    .Load(storefrontContent.Img)
                    .Into(_missionLinkImage);
                }
            }
            catch(Exception exception)
            {
                // Any exception raised while starting the load is written to the console and goes
                // no further, so binding does not throw from here.
                System.Console.WriteLine(exception.Message);
            }
        }
    }
}
