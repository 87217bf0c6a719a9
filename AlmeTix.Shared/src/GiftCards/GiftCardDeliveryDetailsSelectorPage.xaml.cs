/*
 * Code-behind for a gift card delivery details sheet in Xamarin.Forms. The constructor attaches an
 * Android-only drag-to-dismiss gesture to the top bar and labels the confirm button "Add To Bag"
 * or "Continue", depending on an app value. Each binding-context change moves the subscription to
 * the bound view model's GetDeliveryDateEvent, which opens the date picker. OnAppearing also opens
 * the picker when standard delivery is unavailable and no date is set. Size, orientation and
 * safe-area changes adjust the layout, and dragging the page more than half its height down slides
 * it away and asks the view model's listener to close the popup.
 */
using System;
using System.Threading.Tasks;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DisplayOrientation = Xamarin.Essentials.DisplayOrientation;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace AlmeTix.Shared.GiftCards
{
    public partial class GiftCardDeliveryDetailsSelectorPage : ContentPage
    {
        private readonly IAnalyticsService _analytics;
        private readonly ITranslationProvider _translationProvider;
        private readonly IAppValueProvider _valueProvider;

        /// <summary>
        /// Set only in OnBindingContextChanged; it stays null until the binding context is a
        /// GiftCardDeliveryDetailsSelectorViewModel.
        /// </summary>
        private GiftCardDeliveryDetailsSelectorViewModel _viewModel;

        public GiftCardDeliveryDetailsSelectorPage(IAnalyticsService analytics, ITranslationProvider translationProvider, IAppValueProvider valueProvider)
        {
            _analytics = analytics;
            _translationProvider = translationProvider;
            _valueProvider = valueProvider;

            InitializeComponent();

            // The pan recognizer sits on TopBarGrid, so only drags that start on the top bar can
            // move the page.
            if (Device.RuntimePlatform == Device.Android)
            {
                var panGestureRecognizer = new PanGestureRecognizer();
                panGestureRecognizer.PanUpdated += PanGestureRecognizer_OnPanUpdated;
                TopBarGrid.GestureRecognizers.Add(panGestureRecognizer);
            }

            if (_valueProvider.EvoucherAddToBagOnOptionSelections)
            {
                ConfirmButton.Text = _translationProvider.Translate("Add To Bag");
                // The accessibility name matches the visible text, so screen readers announce the
                // same label.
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

            if (_viewModel != null)
            {
                if (!_viewModel.IsStandardDeliveryAvailable)
                {
                    // FocusDatePicker also preselects the first available date, so this path
                    // always leaves a date chosen.
                    if (!_viewModel.DeliveryDate.HasValue)
                    {
                        FocusDatePicker();
                    }
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            SetContinueButtonWidth();
            SetPhonePadding(width);

            // On screens under 700 units tall, the fields move into the scroll view with a fixed
            // 600 height; later size changes do not undo this.
            if (height < 700)
            {
                UIForSmallFormFactor();
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (_viewModel != null)
            {
                // Detaching from the old view model first keeps it from raising the event into
                // this page and prevents double subscription if the same model is rebound.
                _viewModel.GetDeliveryDateEvent -= DeliveryDateButton_Clicked;
            }

            _viewModel = BindingContext as GiftCardDeliveryDetailsSelectorViewModel;

            if (_viewModel != null)
            {
                _viewModel.GetDeliveryDateEvent += DeliveryDateButton_Clicked;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Padding is recomputed every time the platform reports new safe-area insets.
            if (propertyName == "SafeAreaInsets")
            {
                SetSafeAreaPadding();
            }
        }

        private void SetContinueButtonWidth()
        {
            // Orientations other than landscape or portrait leave the button as it was.
            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
            {
                ConfirmButton.HorizontalOptions = LayoutOptions.Center;
                ConfirmButton.WidthRequest = 388;
            }
            else if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
            {
                ConfirmButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            }
        }

        private void SetPhonePadding(double width)
        {
            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
            {
                // Narrow portrait screens (320 or less) drop the top spacer; wider ones keep at
                // least 87 units of it.
                if (width <= 320)
                {
                    OutsideTopArea.IsVisible = false;
                }
                else
                {
                    OutsideTopArea.IsVisible = true;
                    OutsideTopArea.MinimumHeightRequest = 87;
                }
            }
            else if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
            {
                OutsideTopArea.IsVisible = false;
            }
        }

        private void UIForSmallFormFactor()
        {
            FieldsScrollView.Content = FieldsGrid;
            FieldsScrollView.IsVisible = true;

            FieldsGrid.HeightRequest = 600;
        }

        private void SetSafeAreaPadding()
        {
            var insets = Page.SafeAreaInsets(On<Xamarin.Forms.PlatformConfiguration.iOS>());

            // The top bar gets only the left inset, and top and bottom insets are never applied.
            TopBarLayout.Padding = new Thickness(insets.Left, 0, 0, 0);
            FieldsGrid.Padding = new Thickness(insets.Left, 0, insets.Right, 0);
            ConfirmButton.Padding = new Thickness(insets.Left, 0, insets.Right, 0);
        }

        private void PanGestureRecognizer_OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Adds the page's current TranslationY to the gesture's TotalY and zeroes X, so the
            // handler gets an absolute vertical offset. For example, a page resting at 40 dragged
            // 30 further gives 70.
            var newTotalYValue = TranslationY + e.TotalY;
            e = new PanUpdatedEventArgs(e.StatusType, e.GestureId, 0, newTotalYValue);
            Handle_Phone_PanUpdate(sender, e);
        }

        private async void Handle_Phone_PanUpdate(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                {
                    // Only positive (downward) offsets move the page, so it cannot be dragged
                    // above its resting position.
                    if (e.TotalY > 0)
                    {
                        await this.TranslateTo(0, e.TotalY, 50);
                        TranslationY = e.TotalY;
                    }

                    break;
                }

                case GestureStatus.Completed:
                {
                    // If the page is released past half its height, it slides off and closes;
                    // otherwise it snaps back. For example, with a height of 800 an offset of 450
                    // dismisses and 300 returns to 0.
                    if (TranslationY > this.Height / 2)
                    {
                        await this.TranslateTo(0, this.Height, 300);

                        _viewModel?.GiftCardDeliveryDetailsSelectorListener?.ClosePopup();
                    }
                    else
                    {
                        await this.TranslateTo(0, 0, 250);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Runs the same 300 ms slide-off as a drag dismissal, so callers can await it before
        /// closing the popup.
        /// </summary>
        public async Task TranslatePageToAsync()
        {
            await this.TranslateTo(0, this.Height, 300);
        }

        private void DeliveryDateButton_Clicked(object sender, EventArgs e)
        {
            FocusDatePicker();
        }

        private void FocusDatePicker()
        {
            var viewModel = _viewModel;
            // A date is assigned only when none is set; this needs a bound view model and a
            // non-empty AvailableDeliveryDates, since index 0 is read.
            viewModel.DeliveryDate ??= _viewModel.AvailableDeliveryDates[0];
            DeliveryDatePicker.Focus();
        }
    }
}
