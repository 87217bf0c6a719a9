using Android.Views;
using AlmeTix.Android.Controls;
using AndroidX.RecyclerView.Widget;

namespace AlmeTix.Android.Views
{
    /// <summary>
    /// A list row showing one banner image: the row's BannerView, or the row itself when it is
    /// one.
    /// </summary>
    public class BannerViewHolder : RecyclerView.ViewHolder
    {
        private readonly BannerView _bannerView;

        public BannerViewHolder(View itemView) : base(itemView)
        {
            _bannerView = FindBannerView(itemView);
        }

        /// <summary>
        /// Loads the banner at the URI; a blank URI leaves the row empty.
        /// </summary>
        public void Setup(string bannerUri)
        {
            _bannerView?.LoadBanner(bannerUri);
        }

        private static BannerView FindBannerView(View view)
        {
            if (view is BannerView bannerView)
            {
                return bannerView;
            }

            if (view is ViewGroup viewGroup)
            {
                for (int i = 0; i < viewGroup.ChildCount; i++)
                {
                    var found = FindBannerView(viewGroup.GetChildAt(i));
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }
    }
}
