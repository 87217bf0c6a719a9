/*
 * Frame view that shows a colour swatch image, loaded with Glide, inside a rounded card, with
 * padding around the card that exposes the frame's background as a border. Initialize must run
 * before the chip is used; the full constructor calls it, and callers using the other constructors
 * call it themselves. A click marks the chip selected and then awaits the callback, and clearing
 * the selection is left to callers through UpdateSelection(bool). Padding sizes are held in static
 * fields, so all chips share them and they are computed once.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Xamarin.Essentials;

namespace Next.Droid.Platform.Controls;

public class ColourChip : FrameLayout
{
    /// <summary>
    /// Translated once per chip, when the chip is constructed.
    /// </summary>
    private readonly string _colorText = "Colour".Translate();
    private readonly IControlStyleProvider _controlStyleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
    private readonly IPixelDipConverterProvider _pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
    
    /// <summary>
    /// Clicks do nothing while this is null; when set, it receives the clicked chip.
    /// </summary>
    public Func<ColourChip, Task> CallbackAction { get; set; }
    private CardView _roundedCornerImageContainer;
    private ImageView _colourChipImageView;
    public CustomColor SelectedCustomColour;
    private bool _isSelected;
    /// <summary>
    /// Static, so all chips share it; zero means not yet computed, and InitPaddingValues fills it
    /// on the first Initialize.
    /// </summary>
    private static int _nonSelectedPadding;
    private static int _selectedPadding;

    protected ColourChip(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
    
    public ColourChip(Context context) : base(context)
    {
    }

    public ColourChip(Context context, CustomColor colour, LayoutParams layoutParams, bool selected, Func<ColourChip, Task> callback) : base(context)
    {
        Initialize(colour, layoutParams, selected);
        CallbackAction = callback;
    }

    public ColourChip(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public ColourChip(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
    }

    /// <summary>
    /// Each call inflates the layout into this view again and adds another Click subscription.
    /// </summary>
    public void Initialize(CustomColor colour, LayoutParams layoutParams, bool selected)
    {
        SelectedCustomColour = colour;
        InitPaddingValues();
        _isSelected = selected;
        // Runs before Inflate because it only sets this frame's padding, background and
        // description, and the description needs only SelectedCustomColour, which is set above.
        UpdateSelection();
        Inflate(Context, Resource.Layout.colour_chip, this);
        _colourChipImageView = FindViewById<ImageView>(Resource.Id.ColourChipImageView);
        _roundedCornerImageContainer = FindViewById<CardView>(Resource.Id.roundedCornerImageContainer);
        // The given params size the inner card, not the chip, so the chip's own padding stays
        // visible around the card.
        _roundedCornerImageContainer.LayoutParameters = layoutParams;
        var chipTextCellStyle = _controlStyleProvider.GetStyle<ViewControlStyle>("ProductChipTextCellNormal");
        // Only the style's top-left corner radius is used; .Value throws if the style has no
        // CornerRadius.
        _roundedCornerImageContainer.Radius = (float)chipTextCellStyle.CornerRadius.Value.TopLeft;
        // The image loads asynchronously, bound to the current activity rather than this view's
        // Context.
        Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(colour.SwatchImageUrl).Into(_colourChipImageView);
        // The image is hidden from accessibility and the frame is exposed, so the chip is read as
        // one element with the description built below.
        _colourChipImageView.ImportantForAccessibility = ImportantForAccessibility.No;
        ImportantForAccessibility = ImportantForAccessibility.Yes;
        UpdateAccessibility();
        Clickable = true;
        Click += ColourChipClick;
    }

    private void UpdateAccessibility()
    {
        var selectedText = _isSelected ? "Is selected".Translate() : "Is not selected".Translate();
        // For colour "Navy" while selected this gives "Colour Navy Is selected", with the fixed
        // words translated.
        ContentDescription = _colorText + " " + SelectedCustomColour.Colour + " " + selectedText;
    }

    private void InitPaddingValues()
    {
        // A conversion that returned 0 would be retried on the next Initialize, since zero means
        // unset.
        if (_nonSelectedPadding == 0)
        {
            _nonSelectedPadding = _pixelDipConverterProvider.GetPixelFromDips(4);
        }

        if (_selectedPadding == 0)
        {
            _selectedPadding = _pixelDipConverterProvider.GetPixelFromDips(1);
        }
    }

    private async void ColourChipClick(object sender, EventArgs args)
    {
        if (CallbackAction is not null)
        {
            // The chip selects itself before the callback runs and never deselects itself, so
            // repeated clicks leave it selected.
            UpdateSelection(true);
            AnnounceForAccessibility(null);
            // ConfigureAwait(false) lets the continuation run off the UI thread; nothing follows
            // the await here.
            await CallbackAction(this).ConfigureAwait(false);
        }
    }

    private void UpdateSelection()
    {
        if (_isSelected)
        {
            SetPadding(_selectedPadding, _selectedPadding, _selectedPadding, _selectedPadding);
            SetBackgroundResource(Resource.Drawable.chip_text_button_selected_selector);
        }
        else
        {
            SetPadding(_nonSelectedPadding, _nonSelectedPadding, _nonSelectedPadding, _nonSelectedPadding);
            SetBackgroundResource(Resource.Drawable.chip_text_button_normal_selector);
        }

        UpdateAccessibility();
    }

    public void UpdateSelection(bool selected)
    {
        // Skipped when the state is unchanged, so padding, background and description are not
        // reapplied.
        if (selected != _isSelected)
        {
            _isSelected = selected;
            UpdateSelection();
        }
    }
}
