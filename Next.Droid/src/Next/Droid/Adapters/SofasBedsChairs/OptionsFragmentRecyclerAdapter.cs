/*
 * Renders the option list held in SBCDataContext.Current.OptionSectionsFlattenedList, reading the
 * count, view type and item from that shared list on each call rather than keeping a copy.
 * GetItemViewType picks a code from the item's content and the selected option's CellType.
 * OnCreateViewHolder inflates the matching layout and holder, and OnBindViewHolder passes the item
 * to the holder. A tap on an option row loads that option's URL, shows a spinner on the row and
 * waits for the context's next PropertyChanged. That event clears the spinner, rebinds all rows
 * and clears OptionIsLoading, which blocks further taps until then.
 */
using System.ComponentModel;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using Next.Droid.Helpers;
using Next.Droid.Platform.Enumerations;
using Next.Droid.Platform.Interfaces;
using TelmeZo.DataContext;
using Android.Widget;
using TelmeZo.Models.SBChairs;
using AView = Android.Views.View;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.Styles;

namespace Next.Droid.Adapters.SofasBedsChairs;

public class OptionsFragmentRecyclerAdapter : RecyclerView.Adapter, AView.IOnClickListener
{
    private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
    private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
    private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
    private readonly IFontProvider _fontProvider = Ioc.Default.GetRequiredService<IFontProvider>();
    private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
    private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

    public OptionsFragmentRecyclerAdapter() { }

    /// <summary>
    /// The count is 0 when there is no context or no list, and Count() enumerates the list on every
    /// call.
    /// </summary>
    public override int ItemCount => SBCDataContext.Current?.OptionSectionsFlattenedList?.Count() ?? 0;

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var inflater = LayoutInflater.From(parent.Context);
        AView view;

        // Codes 3 and 4 are section headers. The other codes are the integer CellType returned by
        // GetItemViewType, and any code other than 1 to 4 gets the feet layout.
        switch (viewType)
        {
            case 3:
                view = inflater.Inflate(Resource.Layout.sbc_options_header_row, parent, false);
                if (SBCDataContext.Current?.SelectedOptionData.CellType == CellType.Feet ||
                    SBCDataContext.Current?.SelectedOptionData.CellType == CellType.Dimensions)
                {
                    // For Feet and Dimensions the header's layout parameters are replaced with
                    // width 0 and height 24 pixels.
                    view.LayoutParameters = new(0, 24);
                }

                return new SBCSectionHeaderViewHolder(view, _colorResources, _labelStyleApplicator, _fontProvider);
            case 4:
                view = inflater.Inflate(Resource.Layout.sbc_options_fabric_header_row, parent, false);
                
                return new SBCSectionHeaderViewHolder(view, _colorResources, _labelStyleApplicator, _fontProvider);
            case 1:
                view = inflater.Inflate(Resource.Layout.sbc_options_leather_row, parent, false);

                // Passes the parent's measured width as it stands when the holder is created.
                return new SBCFabricViewHolder(
                    view,
                    _fontProvider,
                    _buttonStyleApplicator,
                    _labelStyleApplicator,
                    _colorResources,
                    _pixelDipConverter,
                    _translationProvider,
                    parent.MeasuredWidth);
            case 2:
                view = inflater.Inflate(Resource.Layout.sbc_options_fabric_and_colour_row, parent, false);
                var fabricOptionVH = new SBCBaseOptionViewHolder(
                    view,
                    _colorResources,
                    _labelStyleApplicator,
                    _buttonStyleApplicator,
                    _fontProvider,
                    _translationProvider);

                // Only code 2 and default rows get this adapter as their click listener. OnClick
                // gets the holder back from the view's Tag.
                view.SetOnClickListener(this);

                fabricOptionVH.ApplyStyling();
                return fabricOptionVH;
            default:
                view = inflater.Inflate(Resource.Layout.sbc_options_feet_row, parent, false);
                var optionVH = new SBCDimensionsViewHolder(
                    view,
                    _colorResources,
                    _labelStyleApplicator,
                    _buttonStyleApplicator,
                    _fontProvider,
                    _translationProvider);

                view.SetOnClickListener(this);

                optionVH.ApplyStyling();
                return optionVH;
        }
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        var item = SBCDataContext.Current?.OptionSectionsFlattenedList?.ElementAtOrDefault(position);
        // Every holder is bound through ISBCItemHolder. Only SBCBaseOptionViewHolder instances
        // also get the image and spinner reset.
        var baseHolder = holder as ISBCItemHolder;
        var viewHolder = baseHolder as SBCBaseOptionViewHolder;

        // Feet is rendering a loading spinner until the image has bound to the array.
        // When we change callback and use another line, the spinner does not render otherwise. 
        if (viewHolder is not null)
        {
            viewHolder.ReleaseImage();

            if (viewHolder.HasLoadingSpinner)
            {
                // The spinner stays visible only when the row is rebound at the position recorded
                // when loading began. For example, if loading started at 5, a holder rebound at
                // position 9 hides it.
                viewHolder.LoadingSpinnerView.Visibility = viewHolder.LoadingPosition != position ? ViewStates.Invisible : ViewStates.Visible;
            }
        }


        if (item is not null)
        {
            baseHolder.UpdateUI(SBCDataContext.Current?.OptionSectionsFlattenedList?.ElementAtOrDefault(position));
        }
    }

    public override int GetItemViewType(int position)
    {
        var item = SBCDataContext.Current?.OptionSectionsFlattenedList?.ElementAtOrDefault(position);

        // An item with no delivery description, no image file and no swatch groups is a header:
        // code 4 under Fabric, otherwise 3. For example, a title-only item in a Feet list gets
        // code 3.
        if (item.DeliveryDesc is null && item.ImageFileName is null && (item.SwatchGroups?.Count ?? 0) == 0)
        {
            return SBCDataContext.Current.SelectedOptionData.CellType == CellType.Fabric ? 4 : 3;
        }

        return (int)SBCDataContext.Current.SelectedOptionData.CellType;
    }

    public void OnClick(View v)
    {
        var viewHolder = (SBCBaseOptionViewHolder)v.Tag;

        // While a load is in flight further taps are ignored. Tapping the already selected row
        // only resets the flag.
        if (!SBCDataContext.Current.OptionIsLoading)
        {
            SBCDataContext.Current.OptionIsLoading = true;

            if (!viewHolder.IsSelected)
            {
                viewHolder.SBCOptionsItemConstraintLayout.AddNextLoadingSpinnerInCentre(NextLoadingSpinnerType.Default, false);
                viewHolder.SetLoadingSpinner(true);
                var url = SBCDataContext.Current.OptionSectionsFlattenedList.ElementAtOrDefault(viewHolder.AdapterPosition).Url;
                url = url is null ? null : url;
                SBCDataContext.Current?.UpdateContentWithURL(url);

                // The handler is attached after the update call. It reacts to the first
                // PropertyChanged of any property and then detaches itself, which releases the
                // loading flag.
                SBCDataContext.Current.PropertyChanged += OptionsPageUpdated;
            }
            else
            {
                SBCDataContext.Current.OptionIsLoading = false;
            }

            void OptionsPageUpdated(object s, PropertyChangedEventArgs e)
            {
                viewHolder.SBCOptionsItemConstraintLayout.RemoveNextLoadingSpinner();
                viewHolder.SetLoadingSpinner(false);
                // Rebinds every row from the updated list so the selected borders and the spinner
                // visibility are refreshed.
                NotifyDataSetChanged();
                SBCDataContext.Current.OptionIsLoading = false;
                SBCDataContext.Current.TrackSelectedOption();
                SBCDataContext.Current.PropertyChanged -= OptionsPageUpdated;
            }
        }
    }
}
