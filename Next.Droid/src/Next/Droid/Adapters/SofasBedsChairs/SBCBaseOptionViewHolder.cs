/*
 * Base holder for option rows. It finds the row's container, title, image and indicator, loads the
 * item's image with Glide, and gives selected items a border on the container. Styling and the
 * placeholder shown after ReleaseImage are virtual so subclasses can replace them. It also records
 * the adapter position where a loading spinner was attached, and the adapter compares that
 * position on each bind to decide whether the spinner stays visible.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Interfaces;
using TelmeZo.Services.Interfaces;
using Xamarin.Essentials;
using AndroidX.ConstraintLayout.Widget;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Models.Styles;

namespace Next.Droid.Adapters.SofasBedsChairs;

public class SBCBaseOptionViewHolder : RecyclerView.ViewHolder, ISBCItemHolder
{
    protected readonly IColorResources _colorResources;
    protected readonly IAndroidLabelStyleApplicator _labelStyleApplicator;
    protected readonly IAndroidButtonStyleApplicator _buttonStyleApplicator;
    protected readonly IFontProvider _fontProvider;
    protected readonly ITranslationProvider _translationProvider;

    public ConstraintLayout SBCOptionsItemConstraintLayout;
    public TextView TitleTextView;
    public ImageView MainImageViewAsync { get; set; }
    public ImageView SelectedIndicatorImageView;

    public BaseNextLoadingSpinnerView LoadingSpinnerView;
    public bool HasLoadingSpinner => LoadingSpinnerView != null;

    /// <summary>
    /// A value of -1 means no spinner is being tracked.
    /// </summary>
    public int LoadingPosition { get; private set; } = -1;

    public bool IsSelected { get; set; } = false;

    public SBCBaseOptionViewHolder(
        View itemView,
        IColorResources colorResources,
        IAndroidLabelStyleApplicator labelStyleApplicator,
        IAndroidButtonStyleApplicator buttonStyleApplicator,
        IFontProvider fontProvider,
        ITranslationProvider translationProvider) : base(itemView)
    {
        _colorResources = colorResources;
        _labelStyleApplicator = labelStyleApplicator;
        _buttonStyleApplicator = buttonStyleApplicator;
        _fontProvider = fontProvider;
        _translationProvider = translationProvider;

        SBCOptionsItemConstraintLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.SBCOptionsItemConstraintLayout);
        MainImageViewAsync = itemView.FindViewById<ImageView>(Resource.Id.MainImageFileName);
        TitleTextView = itemView.FindViewById<TextView>(Resource.Id.SBCItemTitleTextView);
        SelectedIndicatorImageView = itemView.FindViewById<ImageView>(Resource.Id.SelectedIndicatorImageView);

        // The adapter's OnClick reads the holder back from this Tag.
        itemView.Tag = this;
    }

    public virtual void ApplyStyling()
    {
        _labelStyleApplicator.ApplyStyle(TitleTextView, "SBCOptionsFeetTitle");
    }

    /// <summary>
    /// IsSelected mirrors item.Selected so OnClick can skip reloading an option that is already
    /// selected. A null item leaves the row unchanged.
    /// </summary>
    public virtual void UpdateUI(ISBCBaseItem item)
    {
        if (item != null)
        {
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(item.ImageFileName).Into(MainImageViewAsync);

            TitleTextView.Text = item.Title;

            if (item.Selected)
            {
                IsSelected = true;
                SBCOptionsItemConstraintLayout.SetBackgroundResource(Resource.Drawable.selected_border);
            }
            else
            {
                IsSelected = false;
                // Resource 0 removes the border left from an earlier selected bind.
                SBCOptionsItemConstraintLayout.SetBackgroundResource(0);
            }
        }
    }

    public void ReleaseImage()
    {
        MainImageViewAsync.SetImageBitmap(null);
        // The placeholder is set as the background, and the base value 0 means no background.
        MainImageViewAsync.SetBackgroundResource(GetPlaceHolderResource());
    }

    public virtual int GetPlaceHolderResource() => 0;

    /// <summary>
    /// For true, the spinner must already have been added to the container, because it is looked up
    /// by id. The position is recorded only when the spinner is found.
    /// </summary>
    public void SetLoadingSpinner(bool visible)
    {
        if (visible)
        {
            LoadingSpinnerView = SBCOptionsItemConstraintLayout.FindViewById<BaseNextLoadingSpinnerView>(Resource.Id.SBCNextLoadingSpinnerInCentre);

            if (LoadingSpinnerView != null)
            {
                LoadingPosition = AdapterPosition;
            }

            return;
        }

        // Clearing both values makes HasLoadingSpinner false, so the adapter stops toggling a
        // spinner for this holder.
        LoadingPosition = -1;
        LoadingSpinnerView = null;
    }
}
