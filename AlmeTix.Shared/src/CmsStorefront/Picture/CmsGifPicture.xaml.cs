/*
 * Downloads an animated image from an absolute URL and plays it frame by frame on a SkiaSharp
 * canvas. When a feature flag is active and both token settings are non-blank, a token header is
 * added to the request. The bytes go to a SkiaSharpGif decoder, and a timer firing about 60 times
 * a second then invalidates the canvas. Each paint asks the decoder for the frame at the
 * stopwatch's elapsed milliseconds. The timer, the paint handler and Dispose coordinate only
 * through _isAnimating and _stopwatch, and Dispose nulls the stopwatch so neither animation nor
 * painting can resume.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;

namespace AlmeTix.Shared.CmsStorefront.Picture
{
    public partial class CmsGifPicture : CmsPictureBase, IDisposable
    {
        private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        /// <summary>
        /// Decoder filled by LoadAsync and queried in the paint handler with elapsed milliseconds
        /// to pick the current frame.
        /// </summary>
        private readonly SkiaSharpGif _skiaSharpGif;

        private bool _isAnimating;
        private Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Recorded before the download starts, so a repeated call with the same uri returns at
        /// once even if the earlier download has not finished.
        /// </summary>
        private string _loadedUrl;

        public CmsGifPicture()
        {
            InitializeComponent();
            
            _skiaSharpGif = new SkiaSharpGif();
        }

        public override Xamarin.Forms.VisualElement MediaContainer => canvasView;

        protected override async Task LoadImageAsync(string uri)
        {
            // Relative or malformed strings and the uri already recorded are both ignored without
            // any request.
            if (_loadedUrl != uri && Uri.TryCreate(uri, UriKind.Absolute, out var imageUri))
            { 
                _loadedUrl = uri;
                using var client = new HttpClient();

                // All three conditions must hold; with the flag active but a blank name or value,
                // the request goes out without the extra header.
                if (_featureService.IsFeatureActive("cmslaunchdarklydomain") && 
                    !string.IsNullOrWhiteSpace(_valueProvider.CoremediaTokenName) &&
                    !string.IsNullOrWhiteSpace(_valueProvider.CoremediaTokenValue))
                {
                    client.DefaultRequestHeaders.Add(_valueProvider.CoremediaTokenName,
                        _valueProvider.CoremediaTokenValue);
                }

                var response = await client.GetAsync(uri);
                var byteArray = await response.Content.ReadAsByteArrayAsync();

                if (byteArray != null)
                {
                    await _skiaSharpGif.LoadAsync(new MemoryStream(byteArray))
                        .ConfigureAwait(false);
                    // Because of ConfigureAwait(false), this may run off the main thread, which is
                    // why the spinner is hidden through BeginInvokeOnMainThread.
                    IsMediaLoaded = true;
                    _essentials.BeginInvokeOnMainThread(() =>
                    {
                        ImageLoadingSpinner.IsVisible = false;
                    });

                    StartAnimation();
                }
            }
        }

        private void StartAnimation()
        {
            // Stops a second timer from starting when a load follows an earlier one, and a null
            // stopwatch means Dispose has already run.
            if (_isAnimating || _stopwatch == null)
            {
                return;
            }

            _isAnimating = true;
            _stopwatch.Start();
            // 1.0 / 60 seconds is about 16.7 ms between ticks.
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1.0 / 60), AnimationCallback);
        }

        private bool AnimationCallback()
        {
            // Returning true keeps the timer running; once the flag is cleared, the next tick
            // stops the stopwatch and returns false, which ends the timer.
            if (_isAnimating)
            {
                canvasView.InvalidateSurface();
                return true;
            }

            _stopwatch?.Stop();
            return false;
        }

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            // Nothing is drawn until the decoder is ready and the stopwatch is running, so a paint
            // before loading or after Dispose leaves the canvas untouched.
            if (_skiaSharpGif != null && _skiaSharpGif.IsReady && _stopwatch != null && _stopwatch.IsRunning)
            {
                try
                {
                    var info = args.Info;
                    var surface = args.Surface;
                    var canvas = surface.Canvas;

                    // Clearing first keeps pixels of the previous frame from showing through
                    // transparent areas of the new one.
                    canvas.Clear(SKColors.Transparent);

                    var frameBitmap = _skiaSharpGif.GetBitmap(_stopwatch.ElapsedMilliseconds);
                    if (frameBitmap != null)
                    {
                        // Drawing into info.Rect stretches the frame to the whole canvas, without
                        // keeping its aspect ratio.
                        canvas.DrawBitmap(frameBitmap, info.Rect);
                    }
                }
                catch (Exception)
                {
                    // To catch the error: "Object is disposed" that happens rarely to avoid a crash
                    // https://stackoverflow.com/a/29291341/10720745
                }
            }
        }

        /// <summary>
        /// Only clears the flag; the timer itself stops on its next tick.
        /// </summary>
        public void StopAnimation()
        {
            _isAnimating = false;
        }

        public void Dispose()
        {
            if (_isAnimating)
            {
                StopAnimation();
            }
            _skiaSharpGif?.Dispose();
            _stopwatch?.Stop();
            _stopwatch = null;
        }
    }
}
