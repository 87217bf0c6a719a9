using Android.Views;
using TelmeZo.Services.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Adapters.SofasBedsChairs
{
    /// <summary>
    /// Option row of the Feet and Dimensions screens: the base option cell with the dimensions
    /// title style.
    /// </summary>
    public class SBCDimensionsViewHolder : SBCBaseOptionViewHolder
    {
        public SBCDimensionsViewHolder(View itemView, IColorResources colorResources, IAndroidLabelStyleApplicator labelStyleApplicator,
            IAndroidButtonStyleApplicator buttonStyleApplicator, IFontProvider fontProvider, ITranslationProvider translationProvider)
            : base(itemView, colorResources, labelStyleApplicator, buttonStyleApplicator, fontProvider, translationProvider)
        {
        }

        public override void ApplyStyling()
        {
            _labelStyleApplicator.ApplyStyle(TitleTextView, "SBCOptionsDimensionsTitleLabel");
        }
    }
}
