using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Adapters.SaveForLater
{
    /// <summary>
    /// Title row above the saved-for-later items, with how many items are saved.
    /// </summary>
    public class SaveForLaterHeaderViewHolder : RecyclerView.ViewHolder
    {
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly TextView _titleTextView;

        public SaveForLaterHeaderViewHolder(View itemView) : base(itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.saveforlater_header_title);
            Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>().ApplyStyle(_titleTextView, "SavedForLaterHeaderTitleLabel");
        }

        public void SetText(int savedItemCount)
        {
            _titleTextView.Text = string.Format(_translationProvider.Translate("Saved For Later ({0})"), savedItemCount);
        }
    }
}
