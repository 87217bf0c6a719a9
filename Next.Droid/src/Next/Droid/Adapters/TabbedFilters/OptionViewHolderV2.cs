/*
 * Binds one option row in the tabbed filter list from an EpmPlpModels.FilterOption. It shows a
 * tick for selected options, can load an option thumbnail from the CDN with Glide, and picks the
 * title font by selection state. It then passes the name, selection state and count to
 * BaseTabbedFilterViewHolder.UpdateUI. Click handling is left to the base class.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Essentials;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class OptionViewHolderV2 : BaseTabbedFilterViewHolder
    {
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        public OptionViewHolderV2(View itemView, IRecyclerViewClickListener itemListener) : base(itemView, itemListener) { }

        public void UpdateUI(EpmPlpModels.FilterOption optionData, bool disableOption, bool shouldUseImageFilter, string filterType, SearchCategoryThumbnail categoryThumbnail)
        {
            // A null option is logged and the row keeps whatever it last showed.
            if (optionData == null) 
            {
                _loggingProvider.Error("optionData is null", "TabbedFilters - OptionViewHolder - UpdateUI()");
                return;
            }

            var selected = optionData.Selected;
            SelectedOptionsTextView.Visibility = ViewStates.Gone;
            // Invisible rather than Gone keeps the tick's space, so rows line up whether or not
            // they are selected.
            TickImageView.Visibility = selected ? ViewStates.Visible : ViewStates.Invisible;

            FilterOptionImageView.Visibility = shouldUseImageFilter && optionData.Value != null ? ViewStates.Visible : ViewStates.Gone;
            if (shouldUseImageFilter && optionData.Value != null)
            {
                var baseUrl = _valueProvider.CdnUrl +"/" + "searchCategoryThumbnails";
                var imagePath = categoryThumbnail.ImagePath;
                // First throws if no filter is named filterType. The size comes from the first
                // entry whose client type is "apps" in any letter case, and when there is none, no
                // image is loaded.
                var appThumbnailSize = categoryThumbnail.Filters
                    .First(x => x.FilterName == filterType)
                    .ThumbnailSizes
                    .FirstOrDefault(x => string.Equals(x.ClientType, "apps", StringComparison.OrdinalIgnoreCase))?.ImageSize;

                if (appThumbnailSize != null)
                {
                    // imagePath is used as a format string: placeholder 0 gets filterType, 1 the
                    // size and 2 the option value.
                    var url = baseUrl + string.Format(imagePath, filterType, appThumbnailSize, optionData.Value);
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                        .Load(url ?? string.Empty)
                        .Into(FilterOptionImageView);
                }       
            }

            ItemView.Clickable = !disableOption || optionData.Selected || true; 
            // Both branches set the font, so a recycled row that was selected before does not keep
            // the medium typeface.
            if (optionData.Selected)
            {
                FilterTitle.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            }
            else
            {
                _labelStyleApplicator.ApplyStyle(FilterTitle, "PLPTabbedFilterItemLabel");
            }
            
            // For example, a count of 12 becomes "12", and a count of zero or less is passed as
            // null.
            var count = optionData.Count > 0 ? optionData.Count.ToString() : null;
        
            base.UpdateUI(optionData.Name, selected, count);
        }

        public override void OnClick(View v) => base.OnClick(v);
    }
}
