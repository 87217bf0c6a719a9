using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Next.Droid.Platform.Interfaces
{
    /// <summary>
    /// Told by a list row's view holder which view of which row was tapped.
    /// </summary>
    public interface IRecyclerViewClickListener
    {
        void RecyclerViewClickListener(View v, RecyclerView.ViewHolder viewHolder, int position);
    }
}
