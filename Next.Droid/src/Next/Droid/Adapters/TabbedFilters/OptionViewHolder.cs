/*
 * Binds one selectable filter option: tick mark, optional thumbnail image, clickability and title
 * weight. It then hands the title, selection and count to the base row. Selection comes from the
 * option's Selected text, compared to "true" without regard to case. Thumbnails load through Glide
 * from a CDN path built from the category thumbnail settings.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class OptionViewHolder : BaseTabbedFilterViewHolder
    {
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IAppValueProvider _appValueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        
        public OptionViewHolder(View itemView, IRecyclerViewClickListener itemListener) : base(itemView, itemListener)
        {
        }

        public void UpdateUI(FilterOption optionData, bool disableOption, bool shouldUseImageFilter, string filterType, SearchCategoryThumbnail categoryThumbnail) 
        {
            // A null option is logged, and the holder keeps whatever it showed last.
            if (optionData == null)
            {
                _loggingProvider.Error($"{nameof(optionData)} is null",
                    $"{nameof(TabbedFilters)} - {nameof(OptionViewHolder)} - {nameof(UpdateUI)}()");
                
                return;
            }
            
            var isSelected = optionData.Selected?.ToLower() == "true";
            
            SelectedOptionsTextView.Visibility = ViewStates.Gone;
            TickImageView.Visibility = isSelected ? ViewStates.Visible : ViewStates.Invisible;
            // Gone for non-image filters, so text rows keep their usual layout; an option without
            // a Value never gets an image.
            FilterOptionImageView.Visibility = shouldUseImageFilter && optionData.Value != null ? ViewStates.Visible : ViewStates.Gone;

            if (shouldUseImageFilter && optionData.Value != null)
            {
                var url = _appValueProvider.CdnUrl + "/searchCategoryThumbnails";
                var imagePath = categoryThumbnail.ImagePath;
                // First needs a filter named filterType in the thumbnail settings. From it, the
                // size whose client type is apps, ignoring case, is taken, or null if there is
                // none.
                var filter = categoryThumbnail.Filters.First(x => x.FilterName == filterType)
                    .ThumbnailSizes
                    .FirstOrDefault(x => string.Equals(x.ClientType, "apps", System.StringComparison.OrdinalIgnoreCase))?.ImageSize;
                
                if (filter != null)
                {
                    // imagePath is a format string whose slots 0, 1 and 2 take the filter type,
                    // image size and option value; the result is appended to the CDN thumbnail
                    // folder.
                    var source = url + string.Format(imagePath, filterType, filter, optionData.Value);
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(source ?? string.Empty).Into(FilterOptionImageView);
                }
            }

            // The row stays clickable unless disableOption is true and Selected is null; with
            // disableOption true, an option whose Selected is "false" is still clickable.
            ItemView.Clickable = !disableOption || optionData.Selected != null;

            if (optionData.Selected?.ToLower() == "true")
                FilterTitle.SetTypeface(_typefaceProvider.MediumTypeface(), Android.Graphics.TypefaceStyle.Normal);
            else
                _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterItemLabel");
            
            // Runs last; the base then styles title and count by selection, hides the spinner and
            // writes the spoken description.
            base.UpdateUI(optionData.Name, isSelected, optionData.Count);
        }
        
        public override void OnClick(View v) => base.OnClick(v);
    }
}
