/*
 * A fragment that shows a live ZXing camera preview with a custom overlay and reads CODE_128 and
 * ITF barcodes. A code is accepted only after two consecutive reads return the same text; the view
 * model is then asked to navigate while a loading state covers the overlay. The lifecycle methods
 * work as a chain: OnCreateView builds the scanner and overlay, OnStart and OnResume check the
 * camera permission and start scanning, OnPause and OnStop stop scanning and the camera, and
 * OnDestroyView disposes the surface view. PermissionChanged receives the outcome of the
 * permission requests and either starts scanning, shows a settings dialog or turns the torch on.
 * While scanning runs, a background loop asks the camera to autofocus every two seconds.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Location;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Dialog;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;
using ContextCompat = AndroidX.Core.Content.ContextCompat;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Task = System.Threading.Tasks.Task;
using Color = Android.Graphics.Color;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;
using Result = ZXing.Result;
using Application = Android.App.Application;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Exception = System.Exception;
using View = Android.Views.View;
using AlmeTix.Shared.Messages.Analytics;
using TinyMessenger;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Extensions;

namespace Next.Droid.Fragments.BarcodeScanner;

public class BarcodeScannerFragment : BaseViewModelFragment<BarcodeScannerViewModel>, IZXingScanner<View>
{
    protected override int LayoutResource => Resource.Layout.barcode_scanner;

    /// <summary>
    /// Services are resolved from the container when the fragment is constructed, so they must be
    /// registered before this fragment is created.
    /// </summary>
    private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
    private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
    private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
    private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
    /// <summary>
    /// Holds at most the last two decoded texts, which ScannerHandler compares to confirm a read.
    /// </summary>
    private readonly Queue<string> _scannerResults = new();

    public ImageView BarcodeImageView { get; set; }
    public ImageView BarcodeScannerAreaImageView { get; set; }
    public Button TorchButton { get; set; }
    public Button ManualEntryButton { get; set; }
    public Button RecentlyScannedButton { get; set; }
    public FrameLayout BarcodeScannerFrameLayout { get; set; }
    public RelativeLayout BarcodeScannerRelativeLayout { get; set; }
    public NextLoadingSpinnerView LoadingSpinner { get; set; }
    public Toolbar BarcodeToolbar { get; set; }
    public TextView BarcodeToolbarTitle { get; set; }
    public TextView BarcodeInstructionsTextView { get; set; }

    public override string Title => "Scan Item Barcode".Translate();

    public View CustomOverlayView { get; set; }

    public bool UseCustomOverlayView { get; set; }

    public MobileBarcodeScanningOptions ScanningOptions { get; set; }

    public string TopText { get; set; }

    public string BottomText { get; set; }

    /// <summary>
    /// Both flags report false when no surface view exists, for example after OnDestroyView.
    /// </summary>
    public bool IsTorchOn => _scanner?.IsTorchOn ?? false;

    public bool IsAnalyzing => _scanner?.IsAnalyzing ?? false;

    private ZXingSurfaceView _scanner;
    private FrameLayout frame;
    /// <summary>
    /// Both permissions are requested together, whichever request code is used, so a single prompt
    /// can cover both camera and torch.
    /// </summary>
    private static readonly string[] RequiredPermissions = { Manifest.Permission.Camera, Manifest.Permission.Flashlight };
    private const int CameraPermissionRequestCode = 101;
    private const int FlashlightPermissionRequestCode = 102;
    private CancellationTokenSource _autoFocusLoopCancellationTokenSource;
    private AlertDialog.Builder cameraPermissionDialogBuilder;
    private bool _shouldAskForCameraPermission = false;


    /// <summary>
    /// Reads the device feature list, so the torch button is hidden on devices without a camera
    /// flash.
    /// </summary>
    public bool HasTorch => ((Context)Activity).PackageManager.HasSystemFeature(PackageManager.FeatureCameraFlash);

    private const int NumberOfScansRequired = 2;

    /// <summary>
    /// Restricts decoding to two linear formats with TryHarder enabled and AutoRotate off, which
    /// reduces the formats each frame is tested against.
    /// </summary>
    public BarcodeScannerFragment()
    {
        UseCustomOverlayView = true;
        ScanningOptions =
        new MobileBarcodeScanningOptions()
        {
            AutoRotate = false,
            PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.CODE_128, ZXing.BarcodeFormat.ITF },
            TryHarder = true,
            InitialDelayBeforeAnalyzingFrames = 10,
            DelayBetweenContinuousScans = 10,
            DelayBetweenAnalyzingFrames = 20
        };
    }

    /// <summary>
    /// Forwards touches on the overlay to the surface view; an IllegalArgumentException thrown by
    /// the Java side is swallowed so that a bad touch event cannot crash the screen.
    /// </summary>
    private void ScannerTouchEvent(object sender, View.TouchEventArgs touchEventArgs)
    {
        try
        {
            _scanner?.OnTouchEvent(touchEventArgs.Event);
        }
        catch (Java.Lang.IllegalArgumentException) { }
    }


    public override void OnCreate(Bundle savedInstanceState)
    {
        // This timer is stopped in OnResume, so it measures the time from creation until the
        // fragment is first resumed.
        _loggingProvider.StartTimerAction("Timer.Settings.BarcoderLoad.FullyLoaded");
        base.OnCreate(savedInstanceState);

    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // The frame is the fragment's root view; the scanner surface and the overlay are both
        // added to it as children.
        frame = (FrameLayout)inflater.Inflate(Resource.Layout.barcode_scanner_view, container, false);
        LinearLayout.LayoutParams layoutParams = GetChildLayoutParams();

        // The overlay is inflated with no parent so it can be added to the frame later, after the
        // scanner surface.
        CustomOverlayView = inflater.Inflate(LayoutResource, null);
        BarcodeScannerFrameLayout = CustomOverlayView.FindViewById<FrameLayout>(Resource.Id.BarcodeScannerFrameLayout);
        BarcodeScannerRelativeLayout = CustomOverlayView.FindViewById<RelativeLayout>(Resource.Id.BarcodeScannerRelativeLayout);
        BarcodeScannerAreaImageView = CustomOverlayView.FindViewById<ImageView>(Resource.Id.BarcodeScannerAreaImageView);
        BarcodeImageView = CustomOverlayView.FindViewById<ImageView>(Resource.Id.BarcodeImageView);
        TorchButton = CustomOverlayView.FindViewById<Button>(Resource.Id.TorchButton);
        ManualEntryButton = CustomOverlayView.FindViewById<Button>(Resource.Id.ManualEntryButton);
        RecentlyScannedButton = CustomOverlayView.FindViewById<Button>(Resource.Id.RecentlyScannedButton);
        LoadingSpinner = CustomOverlayView.FindViewById<NextLoadingSpinnerView>(Resource.Id.loadingSpinner);
        BarcodeInstructionsTextView = CustomOverlayView.FindViewById<TextView>(Resource.Id.barcode_scanner_instructions);
        BarcodeInstructionsTextView.Translate();

        ManualEntryButton.Text = ManualEntryButton.Text.Translate();
        TorchButton.Text = TorchButton.Text.Translate();
        RecentlyScannedButton.Text = RecentlyScannedButton.Text.Translate();

        BarcodeImageView.SetImageResource(Resource.Drawable.barcode_image);
        BarcodeScannerAreaImageView.SetImageResource(Resource.Drawable.barcodeScanningArea);

        // The overlay is added only after the surface view, so it is drawn on top of the camera
        // preview. If creating the surface view fails, the error is logged, the overlay is not
        // added, and the empty frame is still returned.
        try
        {
            // create the scanner
            _scanner = new ZXingSurfaceView((Activity)Activity, ScanningOptions);

            // add the scanner and the custom overlay
            frame.AddView(_scanner, layoutParams);

            frame.AddView(CustomOverlayView);
            // The torch button stays visible and enabled only when the device reports a camera
            // flash.
            TorchButton.Visibility = HasTorch ? ViewStates.Visible : ViewStates.Gone;
            TorchButton.Enabled = HasTorch;

            ToolbarController?.ToggleToolbarScrolling(true);
            
        }
   
        catch (InvalidCastException)
        {
            Log.Error("ZXing.Net.Mobile", "Invalid casting of main activity");
        }
        catch
        {
            Log.Error("ZXing.Net.Mobile", "Surface view creation failed");
        }

        HasOptionsMenu = true;
        HidePrimaryNavigation = true;

        // An orientation analytics event is sent only when the view is created while the device is
        // in landscape.
        if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
        {
            _analyticsService.SendEventToFirebase("orientation", "orientation", Android.Content.Res.Orientation.Portrait.ToString());
        }
        return frame;
    }

    /// <summary>
    /// Scanning starts at once when camera permission is already granted; otherwise both
    /// permissions are requested and PermissionChanged starts scanning after a grant.
    /// </summary>
    public override void OnStart()
    {
        base.OnStart();

        ToolbarController?.UpdateBrariTraButtonVisibility(false);
        SetOrientationToPortrait();

        // check permission
        if (ContextCompat.CheckSelfPermission(Context, Manifest.Permission.Camera) == (int)Permission.Granted)
        {
            StartScanning(ScannerHandler, ScanningOptions);
        }
        else
        {
            ActivityCompat.RequestPermissions((Activity)Activity, RequiredPermissions, CameraPermissionRequestCode);
        }

        // add the views again if needed
        if (frame.ChildCount == 0 && _scanner is not null)
        {
            LinearLayout.LayoutParams layoutParams = GetChildLayoutParams();
            frame.AddView(_scanner, layoutParams);
            frame.AddView(CustomOverlayView);
        }
    }

    /// <summary>
    /// SubscribeToListeners is paired with UnsubscribeFromListeners in OnPause; subscribing
    /// anywhere else would attach each handler twice and fire clicks twice.
    /// </summary>
    public override void OnResume()
    {
        base.OnResume();
        SetOrientationToPortrait();
        ToolbarController?.UpdateCogVisibility(false);
        ToolbarController?.SetToolbarTitle(Title, ignoreImageReset: true);
        ToolbarController?.UpdateBellButtonVisibility(false);
        ToolbarController?.UpdateOrderTrackingVisibility(false);
        SubscribeToListeners();
        HideKeyboard();
        // Buttons disabled by a manual-entry or recent-scans tap are re-enabled here when the user
        // returns to this screen.
        EnableButtons();


        // This flag is set in OnPause and OnStop and cleared when a camera permission result
        // arrives, so the check is repeated, and scanning started again, after a pause or a return
        // from another screen, such as system settings, and not after the permission dialog itself.
        if (this._shouldAskForCameraPermission)
        {
            if (ContextCompat.CheckSelfPermission(Context, Manifest.Permission.Camera) == (int)Permission.Granted)
            {
                StartScanning(ScannerHandler, ScanningOptions);
            }
            else
            {
                ActivityCompat.RequestPermissions((Activity)Activity, RequiredPermissions, CameraPermissionRequestCode);
            }
        }

        _messageHub.PublishMessage(new AnalyticsMessage(screen: "BarcodeScanner", additionalAttributes: null));
        _loggingProvider.StopTimerAction("Timer.Settings.HomepageToBarcode.FullyLoaded");
        _loggingProvider.StopTimerAction("Timer.Settings.BarcoderLoad.FullyLoaded");
    }

    /// <summary>
    /// The camera is shut down before the surface view is removed and disposed. Setting the field
    /// to null turns every later null-conditional call on _scanner into a no-op.
    /// </summary>
    public override void OnDestroyView()
    {
        
        if (_scanner is not null)
        {
            _scanner.ShutdownCamera();
            frame.RemoveView(_scanner);
            _scanner.Dispose();
            _scanner = null;
        }
        frame.RemoveView(CustomOverlayView);

        base.OnDestroyView();
    }

    /// <summary>
    /// Handles permission results for the two request codes used in this class. A camera result
    /// clears the re-check flag. A grant starts scanning, and a denial shows the settings dialog,
    /// which is built once and reused.
    /// </summary>
    public void PermissionChanged(bool granted, int requestCode)
    {
        if (requestCode == CameraPermissionRequestCode)
        {
            _shouldAskForCameraPermission = false;
            if (granted)
            {
                StartScanning(ScannerHandler, ScanningOptions);
            }
            else
            {
                if(cameraPermissionDialogBuilder == null)
                {
                    InitCameraPermissionDialog();
                }
                cameraPermissionDialogBuilder.Show();
            }
        }
        else if (requestCode == FlashlightPermissionRequestCode)
        {
            if (granted)
            {
                Torch(on: true);
            }
        }
    }

    /// <summary>
    /// Builds the dialog shown after camera permission is denied, with text from the translation
    /// provider.
    /// </summary>
    private void InitCameraPermissionDialog()
    {
        cameraPermissionDialogBuilder = new AlertDialog.Builder(this.Context);
        string accessDeniedTitle, accessDeniedMessage, accessSettingsPositiveMessage, accessSettingsNegativeMessage;

        accessDeniedTitle = Context.GetString(Resource.String.permissions_camera_request_title);
        accessDeniedMessage = Context.GetString(Resource.String.permissions_camera_body);
        accessSettingsPositiveMessage = Context.GetString(Resource.String.permissions_camera_settings);


        cameraPermissionDialogBuilder.SetTitle(_translationProvider.Translate("Camera access disabled"));
        cameraPermissionDialogBuilder.SetMessage(_translationProvider.Translate("Camera Access Disabled 'Next' does not have access to your Camera. In Settings, tap 'Next', and then enable the Camera."));
        // Opens this app's system details page so the user can grant the camera permission there;
        // on return, OnResume checks the permission again because the flag set in OnPause and
        // OnStop is still true.
        cameraPermissionDialogBuilder.SetPositiveButton(_translationProvider.Translate("Settings"), (senderAlert, args) =>
        {
            var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
            intent.SetData(Android.Net.Uri.Parse("package:" + Context.PackageName));
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        });
        // Cancelling leaves the scanner screen, since scanning cannot run without the camera.
        cameraPermissionDialogBuilder.SetNegativeButton(_translationProvider.Translate("Cancel"), (sender, eventArgs) =>
        {
            Activity.OnBackPressed();
        });
    }

    /// <summary>
    /// Stops scanning and the autofocus loop, turns the torch off and detaches handlers, so nothing
    /// reacts to the camera or buttons while the fragment is not in the foreground.
    /// </summary>
    public override void OnPause()
    {
        HideLoadingScreen();
        StopScanning();
        _shouldAskForCameraPermission = true;
        Torch(on: false);
        ToolbarController?.SetToolbarTitle(Title, ignoreImageReset: true);
        ToolbarController?.UpdateCogVisibility(false);
        UnsubscribeFromListeners();
        base.OnPause();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ToolbarController?.RemoveToolbarTitleText();
    }

    /// <summary>
    /// Releases the camera while the fragment is not visible and returns the activity to FullUser
    /// orientation, so other screens can rotate again.
    /// </summary>
    public override void OnStop()
    {
        if (_scanner is not null)
        {
            _scanner.ShutdownCamera();
        }
        _shouldAskForCameraPermission = true;
        Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.FullUser;
        base.OnStop();
    }

    /// <summary>
    /// Portrait is requested first so the screen turns upright; Locked then holds the current
    /// rotation so the scanner does not rotate with the device.
    /// </summary>
    void SetOrientationToPortrait()
    {
        Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
        Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Locked;

    }

    private void SubscribeToListeners()
    {
        BarcodeScannerRelativeLayout.Touch += ScannerTouchEvent;

        TorchButton.Click += TorchButton_Click;
        ManualEntryButton.Click += ManualEntryButton_Click;
        RecentlyScannedButton.Click += RecentlyScannedButton_Click;
    }

    /// <summary>
    /// Each view is null-checked because OnPause can run even when the overlay views were never
    /// found.
    /// </summary>
    private void UnsubscribeFromListeners()
    {
        if (TorchButton is not null)
        {
            TorchButton.Click -= TorchButton_Click;
        }
        if (ManualEntryButton is not null)
        {
            ManualEntryButton.Click -= ManualEntryButton_Click;
        }
        if (RecentlyScannedButton is not null)
        {
            RecentlyScannedButton.Click -= RecentlyScannedButton_Click;
        }
        if (BarcodeScannerRelativeLayout is not null)
        {
            BarcodeScannerRelativeLayout.Touch -= ScannerTouchEvent;
        }
    }

    private void TorchButton_Click(object sender, EventArgs e)
    {
        ToggleTorch();
       
    }

    /// <summary>
    /// Buttons are disabled so repeated taps cannot publish the message more than once before
    /// navigation happens.
    /// </summary>
    private void ManualEntryButton_Click(object sender, EventArgs e)
    {
        DisableButtons();
        MessageHub.Current.PublishAsync(new BarcodeManualEntryMessage(manualEntryMode: true));
        _analyticsService.SendEventToFirebase("barcode_scanner", "manual_scan", "open");
    }
    private void RecentlyScannedButton_Click(object sender, EventArgs e)
    {
        DisableButtons();
        MessageHub.Current.PublishAsync(new BarcodeRecentScansMessage());
        _analyticsService.SendEventToFirebase("barcode_scanner", "scanner", "recently_scanned");
    }

    private void EnableButtons()
    {
        if (TorchButton is not null)
        {
            TorchButton.Enabled = true;
        }
        if (ManualEntryButton is not null)
        {
            ManualEntryButton.Enabled = true;
        }
        if (RecentlyScannedButton is not null)
        {
            RecentlyScannedButton.Enabled = true;
        }
    }

    private void DisableButtons()
    {
        if (TorchButton is not null)
        {
            TorchButton.Enabled = false;
        }
        if (ManualEntryButton is not null)
        {
            ManualEntryButton.Enabled = false;
        }
        if (RecentlyScannedButton is not null)
        {
            RecentlyScannedButton.Enabled = false;
        }
    }

    /// <summary>
    /// Confirms a barcode by requiring two consecutive identical reads. For example, reads "A" then
    /// "B" leave the queue as [A, B] with two distinct values, so the handler returns; a further
    /// "B" makes it [B, B] and navigation proceeds. Results that arrive while analysis is not
    /// running are also ignored.
    /// </summary>
    private async void ScannerHandler(Result result)
    {
        if (_scannerResults.Count == 2)
        {
            _scannerResults.Dequeue();
        }
        _scannerResults.Enqueue(result.Text);
        if (_scannerResults.Count < 2 || _scannerResults.Distinct().Count() > 1 || !IsAnalyzing)
        {
            return;
        }
        // Scanning stops before navigation starts, so the camera does not keep producing results
        // while the next page loads.
        StopScanning();
        var task = BarcodeScannerViewModel.NavigateToNextPage(result.Text);
        this.Torch(on: false);
        DisplayLoadingScreen();
        await TaskRunner.RunSafe(task);
        // The loading screen is hidden only when the navigation task has completed after RunSafe;
        // otherwise the loading state stays in place.
        if (task.IsCompleted)
        {
            HideLoadingScreen();
        }
    }

    /// <summary>
    /// The overlay changes are posted to the UI thread, so this method can be called from any
    /// thread. The dimmed foreground and the disabled buttons block interaction while navigation
    /// runs.
    /// </summary>
    private void DisplayLoadingScreen()
    {
        Activity.RunOnUiThread(() =>
        {
            LoadingSpinner.Visibility = ViewStates.Visible;
            BarcodeScannerFrameLayout.Foreground = new ColorDrawable(Color.ParseColor("#73FFFFFF"));
            TorchButton.Enabled = false;
            ManualEntryButton.Enabled = false;
            RecentlyScannedButton.Enabled = false;
        });
    }

    /// <summary>
    /// Reverses DisplayLoadingScreen. OnPause also calls it, so leaving the screen mid-navigation
    /// does not leave the overlay in its loading state.
    /// </summary>
    private void HideLoadingScreen()
    {
        Activity.RunOnUiThread(() =>
        {
            LoadingSpinner.Visibility = ViewStates.Gone;
            BarcodeScannerFrameLayout.Foreground = new ColorDrawable(Color.ParseColor("#00FFFFFF"));
            TorchButton.Enabled = true;
            ManualEntryButton.Enabled = true;
            RecentlyScannedButton.Enabled = true;
        });
    }

    /// <summary>
    /// The given options replace ScanningOptions, so calling with no options sets them to null;
    /// callers in this class always pass ScanningOptions. Any earlier autofocus loop is cancelled
    /// before a new one starts, so only one loop runs at a time.
    /// </summary>
    public void StartScanning(Action<Result> scanResultHandler, MobileBarcodeScanningOptions options = null)
    {
        ScanningOptions = options;
        _scanner?.StartScanning(scanResultHandler, ScanningOptions);
        _autoFocusLoopCancellationTokenSource?.Cancel();
        _autoFocusLoopCancellationTokenSource = new CancellationTokenSource();
        Task.Run(() => AutoFocusLoop(_autoFocusLoopCancellationTokenSource.Token)).FireAndForget();
    }


    /// <summary>
    /// Runs on a thread-pool thread. The delay does not observe the token, so the loop ends up to
    /// two seconds after cancellation.
    /// </summary>
    async Task AutoFocusLoop(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            _scanner?.AutoFocus();
            await Task.Delay(TimeSpan.FromSeconds(2));
        }
    }


    /// <summary>
    /// Cancels the autofocus loop before stopping the surface view, so the loop stops calling
    /// AutoFocus on a scanner that is no longer scanning.
    /// </summary>
    public void StopScanning()
    {
        _autoFocusLoopCancellationTokenSource?.Cancel();
        _scanner?.StopScanning();
    }

    /// <summary>
    /// These IZXingScanner members delegate straight to the surface view and do nothing once it has
    /// been disposed.
    /// </summary>
    public void PauseAnalysis()
    {
        _scanner?.PauseAnalysis();
    }

    public void ResumeAnalysis()
    {
        _scanner?.ResumeAnalysis();
    }

    /// <summary>
    /// Without the flashlight permission, this requests both permissions under the flashlight code
    /// instead of switching the torch. PermissionChanged then turns the torch on after a grant,
    /// whatever value was asked for.
    /// </summary>
    public void Torch(bool on)
    {
        if (ContextCompat.CheckSelfPermission(Context, Manifest.Permission.Flashlight) != (int)Permission.Granted)
        {
            ActivityCompat.RequestPermissions((Activity)Activity, RequiredPermissions, FlashlightPermissionRequestCode);
        }
        else
        {
            _scanner?.Torch(on);
        }
    }

    public void AutoFocus()
    {
        _scanner?.AutoFocus();
    }

    public void AutoFocus(int x, int y)
    {
        _scanner?.AutoFocus(x, y);
    }

    public void ToggleTorch()
    {
        _scanner?.ToggleTorch();
    }

    /// <summary>
    /// Creates a new parameter object on each call, filling the parent in both directions with
    /// weight 1, for adding the scanner surface to the frame.
    /// </summary>
    private LinearLayout.LayoutParams GetChildLayoutParams()
    {
        return new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
        {
            Weight = 1
        };
    }

    private bool UseCameraDuringUITest()
    {
        var preferenceManager = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context);
        return preferenceManager.GetBoolean("pref_use_camera", false);
    }
}
