// Stand-in for ZXing.Net.Mobile (Android): scanner options and view over ZXing.Net; there is no camera here, so the view reports a scan only when the host plays one (Decode, on the view that is scanning). BarcodeWriter renders real codes to a Bitmap.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? AutoRotate { get; set; }
        public bool? TryHarder { get; set; }
        public bool? TryInverted { get; set; }
        public bool? PureBarcode { get; set; }
        public bool UseNativeScanning { get; set; }
        public int? InitialDelayBeforeAnalyzingFrames { get; set; }
        public int DelayBetweenAnalyzingFrames { get; set; } = 150;
        public int DelayBetweenContinuousScans { get; set; } = 1000;
    }

    public static class MobileBarcodeScanner
    {
        public static Application Application { get; private set; }
        public static void Initialize(Application application) => Application = application;
    }

    public interface IScannerView
    {
        void StartScanning(Action<Result> scanResultHandler, MobileBarcodeScanningOptions options = null);
        void StopScanning();
        void PauseAnalysis();
        void ResumeAnalysis();
        void Torch(bool on);
        void AutoFocus();
        void AutoFocus(int x, int y);
        void ToggleTorch();
        bool IsTorchOn { get; }
        bool IsAnalyzing { get; }
        bool HasTorch { get; }
    }

    public interface IZXingScanner<TOverlayViewType> : IScannerView
    {
        TOverlayViewType CustomOverlayView { get; set; }
        bool UseCustomOverlayView { get; set; }
        string TopText { get; set; }
        string BottomText { get; set; }
    }

    public class ZXingSurfaceView : SurfaceView, IScannerView
    {
        Action<Result> _handler;
        bool _scanning, _paused;

        public ZXingSurfaceView(Activity activity, MobileBarcodeScanningOptions options) : base(activity) => ScanningOptions = options ?? new MobileBarcodeScanningOptions();

        public MobileBarcodeScanningOptions ScanningOptions { get; private set; }
        public bool IsTorchOn { get; private set; }
        public bool IsAnalyzing => _scanning && !_paused;
        public bool HasTorch => false;

        /// <summary>The view whose camera is scanning now, if any.</summary>
        public static ZXingSurfaceView Scanning { get; private set; }

        public void StartScanning(Action<Result> scanResultHandler, MobileBarcodeScanningOptions options = null)
        {
            _handler = scanResultHandler;
            ScanningOptions = options ?? ScanningOptions;
            _scanning = true;
            _paused = false;
            Scanning = this;
        }

        public void StopScanning()
        {
            _scanning = false;
            _handler = null;
            if (Scanning == this) Scanning = null;
        }

        /// <summary>A camera frame in which the code was read, reported while analysing.</summary>
        public void Decode(Result result)
        {
            if (IsAnalyzing) _handler?.Invoke(result);
        }

        public void PauseAnalysis() => _paused = true;
        public void ResumeAnalysis() => _paused = false;
        public void Torch(bool on) => IsTorchOn = on && HasTorch;
        public void ToggleTorch() => Torch(!IsTorchOn);
        public void AutoFocus() { }
        public void AutoFocus(int x, int y) { }

        public void ShutdownCamera()
        {
            StopScanning();
            IsTorchOn = false;
        }
    }

    public class BitmapRenderer : IBarcodeRenderer<Bitmap>
    {
        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var pixels = new int[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    pixels[y * matrix.Width + x] = matrix[x, y] ? Color.Black.ToArgb() : Color.White.ToArgb();
            var bitmap = Bitmap.CreateBitmap(matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
            bitmap.SetPixels(pixels, 0, matrix.Width, 0, 0, matrix.Width, matrix.Height);
            return bitmap;
        }
    }

    public class BarcodeWriter : BarcodeWriter<Bitmap>
    {
        public BarcodeWriter() => Renderer = new BitmapRenderer();
    }
}

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
    }
}
