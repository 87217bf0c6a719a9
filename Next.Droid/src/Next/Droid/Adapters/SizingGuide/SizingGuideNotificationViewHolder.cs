/*
 * Shows a fixed error card. The constructor finds the title, body, left strip and background
 * views, assigns them set drawables and hard-coded text, and takes no model data, so every
 * instance looks the same. The adapter uses it both for error elements and for any element it
 * cannot match.
 */
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Next.Droid.Adapters.SizingGuide
{
    public class SizingGuideNotificationViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        TextView Title;
        TextView Body;

        View LeftMargin;
        View Background;
        
        public SizingGuideNotificationViewHolder(View itemView) : base(itemView)
        {
            NotificationInitView(itemView);
        }

        protected void NotificationInitView(View itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.NotificationTitleTextView);
            Body = itemView.FindViewById<TextView>(Resource.Id.notificationBodyTextView);
            LeftMargin = itemView.FindViewById<View>(Resource.Id.notificationViewLeftMargin);
            Background = itemView.FindViewById<View>(Resource.Id.backgroundView);

            Background.SetBackgroundResource(Resource.Drawable.roundedRectangleBorders_negativeerror);
            LeftMargin.SetBackgroundResource(Resource.Drawable.negativeErrorLeftView);

            Title.Text = "An Error Occurred";
            Body.Text = "Please Try Again Later";
        }
    }
}
