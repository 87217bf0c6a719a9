using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Adapters.SaveForLater
{
    /// <summary>
    /// Row below the saved-for-later items: says there are none when the list is empty.
    /// </summary>
    public class SaveForLaterFooterViewHolder : RecyclerView.ViewHolder
    {
        private readonly TextView _emptyTextView;

        public SaveForLaterFooterViewHolder(View itemView) : base(itemView)
        {
            _emptyTextView = itemView.FindViewById<TextView>(Resource.Id.saveforlater_footer_empty_text);
            _emptyTextView.Text = Ioc.Default.GetRequiredService<ITranslationProvider>().Translate("You have no items saved for later.");
        }

        public void SetUp(bool hasSavedItems)
        {
            _emptyTextView.Visibility = hasSavedItems ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
