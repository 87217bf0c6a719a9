/*
 * Drives a product page header that floats at a fixed position over the page, reacting only to
 * property changes on the shared page context. A change to ActiveColor refreshes the title and the
 * share-button flag, scroll changes toggle transparency, and orientation changes re-announce the
 * computed IsVisible. Visibility requires portrait and, on Android, also the "AndroidTabBar"
 * feature.
 */
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using System.Reactive.Linq;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace AlmeTix.Shared.Pdp
{
    public class TitleHeaderComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IAppValueProvider _valueProvider;
        private readonly IFeatureService _featureService;
        private bool _showShareButton;
        private string _productTitle;

        public override bool IsAbsolutePositioned => true;

        public override bool IsVisible => DetermineVisiblity();

        public bool ShowShareButton 
        { 
            get => _showShareButton;
            private set
            {
                SetProperty(ref _showShareButton, value);
            }
        }

        public bool IsTransparent
        {
            get => _isTransparent;
            private set
            {
                SetProperty(ref _isTransparent, value);
            }
        }

        public string ProductTitle
        {
            get => _productTitle;
            private set
            {
                SetProperty(ref _productTitle, value);
            }
        }

        /// <summary>
        /// Starts true, so the header stays see-through until the first scroll past 400.
        /// </summary>
        private bool _isTransparent = true;

        public TitleHeaderComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IAppValueProvider valueProvider, IFeatureService featureService) : base(context, loggingProvider)
        {
            _valueProvider = valueProvider;
            _featureService = featureService;
        }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Title and share flag are refreshed on ActiveColor changes, not on title changes.
            if(e.PropertyName == nameof(Context.ActiveColor))
            {
                ProductTitle = Context.Title;

                // E-vouchers never show the share button, whatever the value provider says.
                if (Context.IsEvoucher)
                {
                    ShowShareButton = false;
                }
                else
                {
                    ShowShareButton = _valueProvider.PdpTitleHeaderViewHasShareButton;
                }

            }

            if (e.PropertyName == nameof(Context.ScrollPosY) && DetermineVisiblity())
            {
                // The two thresholds form a hysteresis band: transparent turns opaque above 400
                // (e.g. 401), and only turns transparent again at 250 or below, so positions
                // 251–400 keep the current state and do not flicker.
                if ((IsTransparent && Context?.ScrollPosY > 400) || (!IsTransparent && Context?.ScrollPosY <= 250)) 
                {
                    IsTransparent = !IsTransparent;
                }
            }

            if (e.PropertyName == nameof(Context.IsLandscape))
            {
                // IsVisible is computed, so it raises no change notification on its own.
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        private bool DetermineVisiblity()
        {
            // On Android, a portrait screen is not enough; the feature flag must also be active.
            if (Device.RuntimePlatform == Device.Android)
            {
                // Logic for Tab Bar navigation
                return !Context.IsLandscape && _featureService.IsFeatureActive("AndroidTabBar");
            }

            return !Context.IsLandscape;
        }
    }
}
