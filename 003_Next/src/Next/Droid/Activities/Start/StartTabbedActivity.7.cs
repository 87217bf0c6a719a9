using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.View;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.ProductPage;
using Next.Droid.Fragments.VisualSearch;
using Square.OkHttp3;
using AlmeTix.Android;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Evouchers;
using AlmeTix.Android.GiftCards;
using AlmeTix.Android.VideoInApp;
using AlmeTix.Shared;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.VideoInApp;
using AlmeTix.Shared.VisualSearch;
using Xamarin.Essentials;
using SupportFragment = AndroidX.Fragment.App.Fragment;

namespace Next.Droid.Activities.Start
{
    public partial class StartTabbedActivity : StartBaseActivity, View.IOnClickListener, NavigationBarView.IOnItemSelectedListener
    {
        // Each selector popup follows the same order. Build the view model, create the dialog
        // around a Forms container, set the listener before Show so the popup can call back and
        // close itself, then show it under the fragment's name as its tag.
        private void LaunchGiftCardDetailsPopup()
        {
            var detailsSelectorViewModel = _serviceProvider.Construct<GiftCardDetailsSelectorViewModel>();
            var detailsSelectorMessage = new LaunchGiftCardDetailsSelectorMessage(detailsSelectorViewModel);
            // Failures while building or showing the popup are swallowed, so the popup simply does
            // not appear.
            try
            {
                var popup = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<GiftCardDetailsSelectorViewModel>>(detailsSelectorViewModel, false, _fragmentProvider.Value));
                // The listener holds the launch message and the dialog's close callback, so
                // finishing the selection closes this popup.
                detailsSelectorViewModel.GiftCardDetailsSelectorListener = new GiftCardDetailsSelectorAndroidListener(detailsSelectorMessage, popup.ClosePopup);
                popup.Show(SupportFragmentManager, nameof(GiftCardDetailsFragment));
            }
            catch { }
        }
        private void LaunchGiftCardDeliveryDetailsPopup()
        {
            var deliveryDateSelectorViewModel = _serviceProvider.Construct<GiftCardDeliveryDetailsSelectorViewModel>();
            var deliveryDateSelectorMessage = new LaunchGiftCardDeliveryDetailsSelectorMessage(deliveryDateSelectorViewModel);
            try
            {
                var popup = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<GiftCardDeliveryDetailsSelectorViewModel>>(deliveryDateSelectorViewModel, false, _fragmentProvider.Value));
                deliveryDateSelectorViewModel.GiftCardDeliveryDetailsSelectorListener = new GiftCardDeliveryDetailsSelectorAndroidListener(deliveryDateSelectorMessage, popup.ClosePopup);
                popup.Show(SupportFragmentManager, nameof(GiftCardDeliveryDetailsFragment));
            }
            catch (Exception)
            {
            }
        }
        // Unlike the other selectors this popup has no try block, so an exception here reaches the
        // message handler.
        private void LaunchColorPopup(LaunchColorPopupMessage message)
        {
            var colorPopupViewModel = _serviceProvider.Construct<ColorPopupViewModel>();
            var colorPopup = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<ColorPopupViewModel>>(colorPopupViewModel, false, _fragmentProvider.Value));
            colorPopupViewModel.ColorPopupListener = new ColorPopupAndroidListener(message, colorPopup.ClosePopup);
            colorPopup.Show(SupportFragmentManager, nameof(ProductColorSelectorFragment));
        }
        private void LaunchEvoucherDesignSelectorPopup()
        {
            var designSelectorViewModel = _serviceProvider.Construct<EvoucherDesignSelectorViewModel>();
            var designSelectorMessage = new LaunchEvoucherDesignSelectorMessage(designSelectorViewModel);
            try
            {
                var popup = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<EvoucherDesignSelectorViewModel>>(designSelectorViewModel, false, _fragmentProvider.Value));
                designSelectorViewModel.EvoucherDesignSelectorListener = new EvoucherDesignSelectorAndroidListener(designSelectorMessage, popup.ClosePopup);
                popup.Show(SupportFragmentManager, nameof(EvoucherDesignSelectorFragment));
            }
            catch (Exception)
            {
            }
        }
        private void LaunchEvoucherDetailsPopup()
        {
            var detailsSelectorViewModel = _serviceProvider.Construct<EvoucherDetailsSelectorViewModel>();
            var detailsSelectorMessage = new LaunchEvoucherDetailsSelectorMessage(detailsSelectorViewModel);
            try
            {
                var popup = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<EvoucherDetailsSelectorViewModel>>(detailsSelectorViewModel, false, _fragmentProvider.Value));
                detailsSelectorViewModel.EvoucherDetailsSelectorListener = new EvoucherDetailsSelectorAndroidListener(detailsSelectorMessage, popup.ClosePopup);
                popup.Show(SupportFragmentManager, nameof(EvoucherDetailsFragment));
            }
            catch (Exception)
            {
            }
        }
        private void LaunchVideoPage()
        {
            var videoPageViewModel = _serviceProvider.Construct<VideoPageViewModel>();            
            var popup = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<VideoPageViewModel>>(videoPageViewModel, false, _fragmentProvider.Value));
            // The field is set before the listener is created so that the listener and outside
            // callers close the same popup.
            CloseVideoPage = popup.ClosePopup;
            videoPageViewModel.VideoPageListener = new VideoPageListener(CloseVideoPage);
            popup.Show(SupportFragmentManager, nameof(VideoPageFragment));
        }
        private async Task LaunchVisualSearch(VisualSearchMessage message)
        {
            string imageFilePath = null;
            FileResult fileResult = null;
            // When retrying after an error, the current fragment is popped first so the new search
            // screen replaces the error screen instead of stacking on it.
            if (message.RetryFromError)
            {
                await _essentials.InvokeOnMainThreadAsync(async () =>
                {
                    _activeFragmentNavigationController?.NavigateBack(false);
                    // The short pause gives the back navigation time to settle before the picker
                    // or a new fragment is shown.
                    await Task.Delay(50);
                });
            }
            switch (message.VisualSearchSourceType)
            {
                case VisualSearchSourceType.Camera:
                    // MediaPicker has to be started on the main thread; any exception from it
                    // leaves fileResult null and is treated as a cancel.
                    await _essentials.InvokeOnMainThreadAsync(async () =>
                    {
                        try
                        {
                            fileResult = await MediaPicker.CapturePhotoAsync();
                        }
                        catch (Exception)
                        {
                            //picker not available, cancel
                        }
                    });
                    // A null result covers both a user cancel and a device without a camera, so
                    // both are tracked as a cancel and nothing is navigated.
                    if (fileResult == null)
                    {
                        //failed to take photo or not supported
                        VisualSearchAnalytics.TrackVisualSearchImageCancel(_analyticsService);
                        return;
                    }
                    // This can return null, which the check after the switch reports as a cancel.
                    imageFilePath = await VisualSearchImageUtility.ProcessAndSaveImageForVisualSearch(fileResult);
                    await Task.Delay(50);
                    break;
                case VisualSearchSourceType.Photos:
                    await _essentials.InvokeOnMainThreadAsync(async () =>
                    {
                        try
                        {
                            fileResult = await MediaPicker.PickPhotoAsync();
                        }
                        catch (Exception)
                        {
                            //picker not available, cancel
                        }
                    });
                    if (fileResult == null)
                    {
                        //user cancelled picker or didnt select photo
                        VisualSearchAnalytics.TrackVisualSearchImageCancel(_analyticsService);
                        return;
                    }
                    imageFilePath = await VisualSearchImageUtility.ProcessAndSaveImageForVisualSearch(fileResult);
                    await Task.Delay(50);
                    break;
            }
            // Also reached for any source type other than Camera or Gallery, because imageFilePath
            // stays null.
            if (imageFilePath == null)
            {
                //failed somewhere
                VisualSearchAnalytics.TrackVisualSearchImageCancel(_analyticsService);
                return;
            }
            // The view model is built off the main thread; only fragment creation and navigation
            // are posted to it.
            var viewModel = _serviceProvider.Construct<VisualSearchSelectionViewModel>(imageFilePath, message.VisualSearchSourceType);
            try
            {
                // BeginInvokeOnMainThread only queues the work, so the try block does not catch
                // exceptions thrown inside the lambda.
                _essentials.BeginInvokeOnMainThread(() =>
                {
                    var fragment = _serviceProvider.Construct<VisualSearchContainerFragment>(viewModel, _fragmentProvider.Value);
                    Navigate(fragment, true, false, nameof(VisualSearchSelectionFragment), false, ValvaVexTab.VisualSearch);
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
