/*
 * Holds one department banner row in a RecyclerView. Taps report the row's adapter position.
 * LoadImage asks the banner service for the current image URL for the holder's stored path. It
 * then skips unchanged URLs, hides the image for a null URL, or shows the view and loads the URL
 * with Glide. _currentImageUrl is the only state that changes across calls.
 */
using System;

using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using Bumptech.Glide;

using Microsoft.Extensions.DependencyInjection;

using AlmeTix.Shared.SaleEvent.Banners;

using Xamarin.Essentials;

using static AndroidX.RecyclerView.Widget.RecyclerView;

using Platform = Xamarin.Essentials.Platform;

namespace AlmeTix.Android.SaleEvent
{
    public class EventDepartmentViewHolder : ViewHolder
    {
        private string _currentImageUrl;
        private readonly View _itemView;
        private readonly string _imagePath;
        private readonly ImageView _bannerImageView;

        /// <summary>
        /// Each holder resolves this from the shared container when it is created.
        /// </summary>
        private readonly IBannerService _bannerService = Shared.Ioc.Default.GetRequiredService<IBannerService>();

        public EventDepartmentViewHolder(View itemView, string imagePath, Action<int> departmentPressedAction = null) : base(itemView)
        {
            _bannerImageView = itemView.FindViewById<ImageView>(Resource.Id.navigation_event_department_image);
            _imagePath = imagePath;

            _itemView = itemView;

            // BindingAdapterPosition is read at click time, so a recycled holder reports the row
            // it is bound to now. Without an action, taps are not handled.
            if (departmentPressedAction != null)            
                _itemView.Click += (s, e) => departmentPressedAction(BindingAdapterPosition);            
        }

        public void LoadImage()
        {
            var newImagePath = _bannerService.GetCurrentEventImageUrl(_imagePath);

            // An unchanged non-null URL returns early so rebinding does not restart the load. A
            // null URL never passes this check and always reaches the hiding branch.
            if (newImagePath?.Equals(_currentImageUrl, StringComparison.Ordinal) == true)
                return;

            _currentImageUrl = newImagePath;

            // A null URL hides the banner. A later non-null URL shows the view again and loads
            // into it.
            if (newImagePath is null)
            {
                _bannerImageView.Visibility = ViewStates.Gone;

                return;
            }

            _bannerImageView.Visibility = ViewStates.Visible;

            Glide.With(Platform.CurrentActivity)
                .Load(_currentImageUrl)
                .Into(_bannerImageView);
        }
    }
}
