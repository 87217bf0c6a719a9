/*
 * Row view holder that wraps a supplied item view; the bag adapter uses it for advertisement rows.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Android.GoogleAds;

namespace Next.Droid.Adapters.Common
{
    public class GoogleAdViewHolder : RecyclerView.ViewHolder
    {
        public GoogleAdViewHolder(View itemView) : base(itemView)
        {
        }
    }
}
