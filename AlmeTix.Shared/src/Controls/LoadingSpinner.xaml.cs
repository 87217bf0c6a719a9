/*
 * Spins a ring image in steps while IsRunning is true and shows or hides a logo image over it.
 * Setting IsRunning goes through its property-changed callback to UpdateIsRunning. That method
 * cancels any running rotation loop and, when IsRunning is true, starts a new loop with a fresh
 * token without awaiting it. The loop turns the Spinner element in 60-degree steps of 100 ms each
 * and checks the token only after each step. On Android UpdateIsRunning returns at once, so this
 * code starts no rotation there.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public partial class LoadingSpinner : ContentView
{
    public static readonly BindableProperty IsRunningProperty =
        BindableProperty.Create(
            nameof(IsRunning),
            typeof(bool),
            typeof(LoadingSpinner),
            false,
            propertyChanged: IsRunningPropertyChanged);

    public static readonly BindableProperty IsIconVisibleProperty =
        BindableProperty.Create(
            nameof(IsIconVisible),
            typeof(bool),
            typeof(LoadingSpinner),
            true,
            propertyChanged: IsIconVisiblePropertyChanged);

    public static readonly BindableProperty SpinnerImageSourceProperty =
        BindableProperty.Create(
            nameof(SpinnerImageSource),
            typeof(ImageSource),
            typeof(LoadingSpinner),
            ImageSource.FromFile("loading_spinner_ring_white"));

    public static readonly BindableProperty IconImageSourceProperty =
        BindableProperty.Create(
            nameof(IconImageSource),
            typeof(ImageSource),
            typeof(LoadingSpinner),
            ImageSource.FromFile("loading_spinner_logo_white"));

    /// <summary>
    /// Token source for the current rotation loop. It is replaced on each start, and an older loop
    /// stops only after finishing its current step.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;

    public LoadingSpinner()
    {
        InitializeComponent();
        // Applies the default IsRunning of false once at construction, because the
        // property-changed callback does not fire for a default value.
        UpdateIsRunning();
    }

    public bool IsRunning
    {
        get => (bool)GetValue(IsRunningProperty);
        set => SetValue(IsRunningProperty, value);
    }

    public bool IsIconVisible
    {
        get => (bool)GetValue(IsIconVisibleProperty);
        set => SetValue(IsIconVisibleProperty, value);
    }

    public ImageSource SpinnerImageSource
    {
        get => (ImageSource)GetValue(SpinnerImageSourceProperty);
        set => SetValue(SpinnerImageSourceProperty, value);
    }

    public ImageSource IconImageSource
    {
        get => (ImageSource)GetValue(IconImageSourceProperty);
        set => SetValue(IconImageSourceProperty, value);
    }

    private static void IsRunningPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var loadingSpinner = (LoadingSpinner)bindable;
        loadingSpinner.UpdateIsRunning();
    }

    private static void IsIconVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var loadingSpinner = (LoadingSpinner)bindable;
        loadingSpinner.ShowLogo((bool)newValue);
    }

    private void ShowLogo(bool isVisible)
    {
        Logo.IsVisible = isVisible;
    }

    private void UpdateIsRunning()
    {
        if (Device.RuntimePlatform == Device.Android)
        {
            return;
        }

        // Cancels the previous loop first, otherwise two loops would drive the same Spinner's
        // rotation at once.
        _cancellationTokenSource?.Cancel();
        if (IsRunning)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            RotateRingContinuouslyAsync(_cancellationTokenSource.Token).FireAndForget();
        }
    }

    private async Task RotateRingContinuouslyAsync(CancellationToken token)
    {
        // Trace: the targets are 60, 120 and so on up to 360. On the next pass i is 1 and Rotation
        // is 360, so it resets to 0 before turning to 60. This keeps values within 0–360, and the
        // reset is not visible because 0 and 360 look the same.
        Spinner.Rotation = 0;
        while (true)
        {
            for (var i = 1; i < 7; i++)
            {
                if (Spinner.Rotation >= 360)
                {
                    Spinner.Rotation = 0;
                }

                await Spinner.RotateTo(i * 60, 100, Easing.Linear);

                // Cancellation is seen only after an await completes, so a cancelled loop still
                // runs up to one more 100 ms step.
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
        }
    }
}
