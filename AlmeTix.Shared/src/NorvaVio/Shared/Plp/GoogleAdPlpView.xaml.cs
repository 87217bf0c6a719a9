/*
 * Shows an on-screen advert tile in a list and switches between the advert and a fallback image
 * depending on which load event fires. Taps are passed through GoToOnScreenAdvertCommand to the
 * parent's view model when that model implements IPlpViewModel.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Windows.Input;
using AlmeTix.Shared.OnScreenAdverts;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.ItemView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Plp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GoogleAdPlpItemView : BasePlpItemView
    {
        const string FallbackImageUrl = "https://xcdn.shop.example/apps/osaplp/fallbackimage.png";
        /// <summary>
        /// A new RelayCommand is created every time this property is read.
        /// </summary>
        public ICommand GoToOnScreenAdvertCommand => new RelayCommand<object>(GoToOnScreenAdvertAction);

        private void GoToOnScreenAdvertAction(object commandParameter)
        {
            // Does nothing when there is no parent or its binding context is not an IPlpViewModel.
            if (Parent?.BindingContext is IPlpViewModel plpViewModel)
            {
                plpViewModel.GoToOsaPlpCommand?.Execute(commandParameter);
            }
        }

        public GoogleAdPlpItemView()
        {
            InitializeComponent();
        }

        void OnScreenAdvert_AdLoaded(object sender, System.EventArgs e)
        {
            ShouldShowAd(true);
        }

        void OnScreenAdvert_AdLoadFailed(object sender, System.EventArgs e)
        {
            ShouldShowAd(false);
        }

        private void ShouldShowAd(bool isAdLoaded)
        {
            // Exactly one of the advert and the fallback image is visible after each call.
            OnScreenAdvertControl.IsVisible = isAdLoaded;
            FallBackImageControl.IsVisible = !isAdLoaded;

            if (isAdLoaded)
            {
                OnScreenAdvertControl.BackgroundColor = Color.White;
                OnScreenAdvertControl.VerticalOptions = LayoutOptions.Start;
            }
            else
            {
                // The fallback source is assigned only when loading fails.
                FallBackImageControl.Source = FallbackImageUrl;
            }
        }
    }
}
