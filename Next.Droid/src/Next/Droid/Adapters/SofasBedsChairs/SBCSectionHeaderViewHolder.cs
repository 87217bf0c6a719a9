using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Platform.Interfaces;
using TelmeZo.Services.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Adapters.SofasBedsChairs
{
    /// <summary>
    /// Section title row of the options list: the flattened list puts a title-only item before
    /// each section's options.
    /// </summary>
    public class SBCSectionHeaderViewHolder : RecyclerView.ViewHolder, ISBCItemHolder
    {
        private readonly TextView _titleTextView;

        public SBCSectionHeaderViewHolder(View itemView, IColorResources colorResources, IAndroidLabelStyleApplicator labelStyleApplicator,
            IFontProvider fontProvider) : base(itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.title);
            labelStyleApplicator.ApplyStyle(_titleTextView, new LabelControlStyle(fontProvider.GetFont(ValvaVexFontWeight.Regular, string.Empty),
                fontSize: 14, textColor: colorResources.TextPrimaryColor));
        }

        public void UpdateUI(ISBCBaseItem item)
        {
            _titleTextView.Text = item?.Title ?? string.Empty;
        }
    }
}
