/*
 * Opens two pages of the start activity: a video page shown as an animated popup dialog, and a
 * visual search flow. For visual search, a retry first steps back in the active fragment
 * navigation. Then a photo is captured or picked on the main thread, and processed and saved to a
 * file path. That path and the source type build the selection view model, whose container
 * fragment is navigated to on the Search tab. Every early exit, whether a cancelled picker, a
 * source without a case or failed processing, is reported through the image cancel analytics
 * event.
 */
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
        private void LaunchVideoPage()
        {
            // The same view model instance is passed to the hosted container fragment and later
            // given the listener, so both work on one object.
            var videoPageViewModel = _serviceProvider.Construct<VideoPageViewModel>();            
            var popup = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<VideoPageViewModel>>(videoPageViewModel, false, _fragmentProvider.Value));
            // CloseVideoPage is set before the listener is created so that the listener and outside
            // callers close the same popup.
            CloseVideoPage = popup.ClosePopup;
            videoPageViewModel.VideoPageListener = new VideoPageListener(CloseVideoPage);
            popup.Show(SupportFragmentManager, "VideoPageFragment");
        }
        private async Task LaunchVisualSearch(VisualSearchMessage message)
        {
            // Both stay null unless a handled source yields a file, so a null path at the end
            // sends every failure to one cancel report.
            string imageFilePath = null;
            FileResult fileResult = null;
            // On retry the current screen is popped first, with a 50 ms wait inside the
            // main-thread call before any picker opens.
            if (message.RetryFromError)
            {
                await _essentials.InvokeOnMainThreadAsync(async () =>
                {
                    _activeFragmentNavigationController?.NavigateBack(false);
                    await Task.Delay(50);
                });
            }
            switch (message.VisualSearchSourceType)
            {
                case VisualSearchSourceType.Camera:
                    // The picker runs on the main thread, and any exception it throws is
                    // swallowed, leaving fileResult null so it is counted as a cancel.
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
                    if (fileResult == null)
                    {
                        //failed to take photo or not supported
                        VisualSearchAnalytics.TrackVisualSearchImageCancel(_analyticsService);
                        return;
                    }
                    // Processing can still return null, which is caught by the path check after
                    // the switch.
                    imageFilePath = await VisualSearchImageUtility.ProcessAndSaveImageForVisualSearch(fileResult);
                    await Task.Delay(50);
                    break;
                case VisualSearchSourceType.Photos:
                    // Same flow as the camera case, but choosing an existing photo instead of
                    // capturing one.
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
            // Also reached for source types other than Camera and Photos, since those set no path.
            if (imageFilePath == null)
            {
                //failed somewhere
                VisualSearchAnalytics.TrackVisualSearchImageCancel(_analyticsService);
                return;
            }
            var viewModel = _serviceProvider.Construct<VisualSearchSelectionViewModel>(imageFilePath, message.VisualSearchSourceType);
            try
            {
                // Fragment creation and navigation are queued to the main thread without awaiting,
                // so this method returns before the page appears.
                _essentials.BeginInvokeOnMainThread(() =>
                {
                    var fragment = _serviceProvider.Construct<VisualSearchContainerFragment>(viewModel, _fragmentProvider.Value);
                    // The fragment is tagged "VisualSearchSelectionFragment" and opened on the
                    // Search tab.
                    Navigate(fragment, true, false, "VisualSearchSelectionFragment", false, ValvaVexTab.Search);
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
