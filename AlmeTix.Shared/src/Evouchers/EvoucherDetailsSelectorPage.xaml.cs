/*
 * Drives a Xamarin.Forms page where the user fills in e-voucher details (sender, recipient,
 * message, delivery date) bound to an EvoucherDetailsSelectorViewModel. It adapts the layout to
 * orientation, page height and iOS safe-area insets, and on Android lets the user drag the top bar
 * down to dismiss the page. On iOS, keyboard events slide the fields up so the message editor
 * stays visible. Keyboard handlers are attached in OnAppearing and detached in OnDisappearing.
 * _focusOnMessagePositionY and _isSmallFormFactor decide whether that slide runs or is undone.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Evouchers
{

  public partial class EvoucherDetailsSelectorPage : ContentPage
  {
    /// <summary>
    /// Applied to MessageEditor.MaxLength and also used to compute the remaining-characters count.
    /// </summary>
    private const int MessageMaxCharacters = 300;

    private readonly IAnalyticsService _analytics;
    private readonly IKeyboardService _keyboardService;
    private readonly IStringProvider _stringProvider;
    private readonly ITranslationProvider _translationProvider;
    private readonly IAppValueProvider _valueProvider;
    private readonly IEssentials _essentials;

    /// <summary>
    /// Non-zero only while the fields are shifted up for the message editor; a later keyboard
    /// change then restores them.
    /// </summary>
    private double _focusOnMessagePositionY;
    /// <summary>
    /// Set once any allocation is shorter than 700 and never cleared here; from then on,
    /// keyboard-driven shifting is skipped.
    /// </summary>
    private bool _isSmallFormFactor;

    /// <summary>
    /// Null when the binding context is unset or of another type, so callers test it first.
    /// </summary>
    private EvoucherDetailsSelectorViewModel ViewModel => BindingContext as EvoucherDetailsSelectorViewModel;

    public EvoucherDetailsSelectorPage(IAnalyticsService analytics, IKeyboardService keyboardService, IStringProvider stringProvider,
                                       ITranslationProvider translationProvider, IAppValueProvider valueProvider, IEssentials essentials)
    {
      _analytics = analytics;
      _keyboardService = keyboardService;
      _stringProvider = stringProvider;
      _translationProvider = translationProvider;
      _valueProvider = valueProvider;
      _essentials = essentials;

      InitializeComponent();

      // Drag-to-dismiss is attached to the top bar only on Android.
      if (Device.RuntimePlatform == "Android")
      {
        var panGestureRecognizer = new PanGestureRecognizer();
        panGestureRecognizer.PanUpdated += PanGestureRecognizer_OnPanUpdated;
        TopBarGrid.GestureRecognizers.Add(panGestureRecognizer);
      }
      
      // The label is chosen once at construction, and the accessibility name matches the visible
      // text.
      if(_valueProvider.EvoucherAddToBagOnOptionSelections)
      {
        ConfirmButton.Text = _translationProvider.Translate("Add To Bag");
        AutomationProperties.SetName(ConfirmButton, _translationProvider.Translate("Add To Bag"));
      }
      else
      {
        ConfirmButton.Text = _translationProvider.Translate("Continue");
        AutomationProperties.SetName(ConfirmButton, _translationProvider.Translate("Continue"));
      }
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();

      // The same platform check guards unsubscription, so handlers don't accumulate across
      // repeated appearances.
      if (_essentials.GetPlatform() == DevicePlatform.iOS)
      {
        _keyboardService.KeyboardHeightWillChange += OnKeyboardHeightChanged;
        _keyboardService.KeyboardHeightDidChange += OnKeyboardHeightChanged;
      }

      // The limit is set before the label is refreshed so the first count uses it.
      MessageEditor.MaxLength = MessageMaxCharacters;
      UpdateCharactersRemainingText();
    }

    protected override void OnDisappearing()
    {
      if (_essentials.GetPlatform() == DevicePlatform.iOS)
      {
        _keyboardService.KeyboardHeightWillChange -= OnKeyboardHeightChanged;
        _keyboardService.KeyboardHeightDidChange -= OnKeyboardHeightChanged;
      }
    }

    protected override void OnSizeAllocated(double width, double height)
    {
      base.OnSizeAllocated(width, height);
      SetContinueButtonWidth();
      SetPhonePadding(width);

      // For example, a height of 640 switches to the scrolling layout, and nothing here switches
      // back if the height later grows.
      if (height < 700)
        UIForSmallFormFactor();
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      base.OnPropertyChanged(propertyName);

      // Re-pads whenever the iOS safe-area insets change, such as on rotation.
      if (propertyName == "SafeAreaInsets")
        SetSafeAreaPadding();
    }

    private void SetContinueButtonWidth()
    {
      // Landscape gets a centred fixed width of 388, portrait fills the row, and any other
      // orientation keeps the previous settings.
      if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
      {
        ConfirmButton.HorizontalOptions = LayoutOptions.Center;
        ConfirmButton.WidthRequest = 388;
      }
      else if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
        ConfirmButton.HorizontalOptions = LayoutOptions.FillAndExpand;
    }

    private void SetPhonePadding(double width)
    {
      if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
      {
        // A width of 320 or less hides the top area to free vertical space.
        if (width <= 320)
          OutsideTopArea.IsVisible = false;
        else
        {
          OutsideTopArea.IsVisible = true;
          OutsideTopArea.MinimumHeightRequest = 87;
        }
      }
      else if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
        OutsideTopArea.IsVisible = false;
    }

    private void UIForSmallFormFactor()
    {
      _isSmallFormFactor = true;
      // Moving the grid into the scroll view with a fixed height of 600 makes the fields
      // scrollable on short screens.
      FieldsScrollView.Content = FieldsGrid;
      FieldsScrollView.IsVisible = true;
      FieldsGrid.HeightRequest = 600;
    }

    private void SetSafeAreaPadding()
    {
      // The top bar takes only the left inset, while the fields and button take both sides.
      var safeAreaInset = Page.SafeAreaInsets(On<iOS>());

      TopBarLayout.Padding = new Thickness(safeAreaInset.Left, 0, 0, 0);
      FieldsGrid.Padding = new Thickness(safeAreaInset.Left, 0, safeAreaInset.Right, 0);
      ConfirmButton.Padding = new Thickness(safeAreaInset.Left, 0, safeAreaInset.Right, 0);
    }

    private void PanGestureRecognizer_OnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
      // Turns the gesture's relative drag into an absolute page offset: a page at 120 dragged a
      // further 30 becomes 150, with X forced to 0.
      double y = TranslationY + e.TotalY;
      e = new PanUpdatedEventArgs(e.StatusType, e.GestureId, 0, y);
      Handle_Phone_PanUpdate(sender, e);
    }

    private async void Handle_Phone_PanUpdate(object sender, PanUpdatedEventArgs e)
    {
      switch (e.StatusType)
      {
        case GestureStatus.Running:
          // Only downward offsets move the page, so it can't be pulled above its resting position.
          if (e.TotalY > 0)
          {
            await this.TranslateTo(0, e.TotalY, 50);
            TranslationY = e.TotalY;
          }
          break;
        case GestureStatus.Completed:
          // With a height of 800, release at 450 slides the page off and asks the listener to
          // close it, while release at 300 snaps it back.
          if (TranslationY > Height / 2)
          {
            await this.TranslateTo(0, Height, 300);
            ViewModel?.EvoucherDetailsSelectorListener?.ClosePopup();
          }
          else
          {
            await this.TranslateTo(0, 0, 250);
          }
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Slides the page fully below its own height without closing anything itself.
    /// </summary>
    public async Task TranslatePageToAsync()
    {
      await this.TranslateTo(0, Height, 300);
    }

    private void HelpButton_OnClicked(object sender, EventArgs e)
    {
        HelpPopupPresenter.ShowHelp(sender);
    }

    private void PredefindedMessageButton_Clicked(object sender, EventArgs e)
    {
      PredefinedMessagePicker.Focus();
    }

    private void DeliveryDateButton_Clicked(object sender, EventArgs e)
    {
      if (ViewModel is EvoucherDetailsSelectorViewModel viewModel)
      {
        // The picker opens on today's date when no date has been chosen yet.
        if (!viewModel.DeliveryDate.HasValue)
          viewModel.DeliveryDate = DateTime.Now.Date;
        DeliveryDatePicker.Focus();
      }
    }

    private void DeliveryDatePicker_DateSelected(object sender, DateChangedEventArgs e)
    {
      if (ViewModel is EvoucherDetailsSelectorViewModel viewModel)
        viewModel.DeliveryDate = e.NewDate;
    }

    private void OnKeyboardHeightChanged(object sender, KeyboardHeightChangeEventArgs e)
    {
      // The keyboard appearing while the message is being edited shifts the fields up; otherwise
      // an active shift is undone. Neither happens in the small-form-factor layout.
      if (e.KeyboardHeight > 0 && MessageEditor.IsFocused && !_isSmallFormFactor)
      {
        // The handler is synchronous, so the animation task is started without awaiting.
        MessageFocusAsync().FireAndForget(null);
      }
      else if (_focusOnMessagePositionY != 0 && !_isSmallFormFactor)
      {
        ClearMessageFocusAsync().FireAndForget(null);
      }
    }

    private async Task MessageFocusAsync()
    {
      // Translating FieldsGrid up by the message grid's Y brings the message to the top of the
      // fields area.
      _focusOnMessagePositionY = MessageGrid.Bounds.Y;

      var checkoutDetailsFade = SenderNameGrid.FadeTo(0, 80, Easing.SinOut);
      var nameFade = RecipientNameGrid.FadeTo(0, 80, Easing.SinOut);
      var emailFade = RecipientEmailGrid.FadeTo(0, 80, Easing.SinOut);
      var scrollUp = FieldsGrid.TranslateTo(FieldsGrid.TranslationX, -_focusOnMessagePositionY, 150, Easing.CubicOut);

      // Returns once the first animation completes (the 80 ms fades); the others keep running.
      await Task.WhenAny(checkoutDetailsFade, nameFade, emailFade, scrollUp);
    }

    private async Task ClearMessageFocusAsync()
    {
      _focusOnMessagePositionY = 0;

      // Awaited so the fields are back in place before the hidden grids fade in, the reverse of
      // the focus order.
      await FieldsGrid.TranslateTo(FieldsGrid.TranslationX, 0, 150, Easing.CubicOut);

      var checkoutDetailsFade = SenderNameGrid.FadeTo(1, 80, Easing.SinIn);
      var nameFade = RecipientNameGrid.FadeTo(1, 80, Easing.SinIn);
      var emailFade = RecipientEmailGrid.FadeTo(1, 80, Easing.SinIn);

      await Task.WhenAny(checkoutDetailsFade, nameFade, emailFade);
    }

    private void MessageEditor_TextChanged(object sender, TextChangedEventArgs e)
    {
      UpdateCharactersRemainingText();
    }

    private void UpdateCharactersRemainingText()
    {
      // A 42-character message gives 258 remaining; a missing editor or text counts as length 0.
      CharactersRemainingLabel.Text = string.Format(_stringProvider.PdpEvoucherCharactersRemainingText, MessageMaxCharacters - (MessageEditor?.Text?.Length ?? 0));
    }
  }
}
