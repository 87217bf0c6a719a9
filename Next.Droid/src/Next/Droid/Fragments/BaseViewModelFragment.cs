/*
 * Ties a fragment to a lazily created view model of type T and runs the view model's lifecycle
 * from the fragment's lifecycle. Most pages initialise the view model in OnCreate. A queueable
 * page first goes through a SyriLor queue in OnResume, and only once one of the queue callbacks
 * reports a pass, an error or an unavailable queue does OnQueuePassed initialise it, using the
 * saved bundle to choose between a fresh start and reuse. A successful pass is cached as a token
 * so that the same event is not queued again within a day. The class can also load a native ad
 * when the page supports ads and the feature is on.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Com.Syrilor.Androidsdk;
using AlmeTix.Android.GoogleAds;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels.Interfaces;
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using TinyMessenger;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments
{
    public abstract class BaseViewModelFragment<T> : BaseFragment, IQueueListener where T : class,IBaseViewModel
    {
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        /// <summary>
        /// inQueue is set when the queue view is about to open and cleared on pass; queuePassed
        /// stays true for the life of this fragment, so the queue runs at most once per instance.
        /// </summary>
        private bool inQueue = false;
        private bool queuePassed = false;
        /// <summary>
        /// Holds the saved state of a queueable page until the queue passes; null means a fresh
        /// start.
        /// </summary>
        private Bundle bundle;
        public bool ModalOutSideTouchDissmisable { get; set; }

        protected GoogleAdNativeView CustomNativeAdView { get; set; }

        public virtual bool IsStaticViewModel => false;         
        public virtual bool AdsSupported => false;   
        public virtual bool Queueable => false;
        public virtual bool QueueIsDismissible => false;
        /// <summary>
        /// Both the cached token check and the engine use this id, so a stored token only matches
        /// while the configured event id stays the same.
        /// </summary>
        private string SyriLorEventId => string.IsNullOrEmpty(_valueProvider.SyriLorEventId) ?  "placeholder" : _valueProvider.SyriLorEventId;

        private T viewModelReference;
        /// <summary>
        /// Created on first read. Non-static pages get a new instance for each fragment; static
        /// pages reuse the instance registered in the container and construct one only if none is
        /// registered. A value set through the setter replaces either.
        /// </summary>
        public T ViewModel
        {
            get
            {
                if (viewModelReference == null)
                {
                    if (!IsStaticViewModel)
                    {
                        viewModelReference = Ioc.Default.Construct<T>();
                    }
                    else
                    {
                        var retrieved = Ioc.Default.GetService<T>();
                        if (retrieved != null)
                        {
                            viewModelReference = retrieved;
                        }
                        else
                        {
                            viewModelReference = Ioc.Default.Construct<T>();
                        }                        
                    }
                }
                return viewModelReference;
            }
            set
            {
                viewModelReference = value;
            }
        }

        public int TopMarginOriginalValue;
        public int ActualTopMarginValue;
        public float LastTouchX;
        public float LastTouchY;
        public float InitialTouchY;

        protected void GA_TrackScreenName()
        {
            if (ViewModel.PixelScreenName != null)
            {
                // Only sent when the view model gives a screen name; it is sent from OnStart, so
                // it fires each time the page becomes visible.
                PixelTrackData pixel = new PixelTrackData(PixelTrackType.Custom, true, string.Empty, ViewModel.PixelScreenName);
                _analyticsService.PixelSearchTrack(pixel);
            }
        }

        protected BaseViewModelFragment(IntPtr javaReference, JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        public BaseViewModelFragment()
            : base()
        {
            ModalOutSideTouchDissmisable = true;
            ModalHeaderImageType = PopUpHeaderImageType.CheveronDown;
        }

        public PopUpHeaderImageType ModalHeaderImageType;

        /// <summary>
        /// Because this is async void, base.OnCreate and the later lifecycle calls do not wait for
        /// InitAsync; views can be built before the view model has finished loading.
        /// </summary>
        public override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (!Queueable)
            {
                // A null bundle means a new page, which gets full initialisation; a restored page
                // only prepares the existing view model for reuse.
                if (savedInstanceState == null)
                {
                    await ViewModel.InitAsync();
                }
                else
                {
                    await ViewModel.PrepareForReUse();
                }
            }
            else
            {
                this.bundle = savedInstanceState;
            }
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Runs before the layout is inflated, so the ad view exists before a subclass's view
            // code runs.
            GoogleAdViewSetup();

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            if (Queueable)
            {
                SyriLorPassedToken data = null;
               
                try
                {
                    // A missing token is not an error here; data stays null and the queue runs.
                    data = BlobCache.UserAccount.GetObject<SyriLorPassedToken>("SyriLorToken").Wait();
                }
                catch (KeyNotFoundException)
                {
                }

                // Still being in the queue when the page resumes means the user came back from the
                // queue view without passing, so the page is left.
                if (this.inQueue)
                {
                    Activity.OnBackPressed();
                }
                else if (!this.queuePassed)
                {
                    // The cached token is accepted only for the same event and if it is at most
                    // one day old; for example, a token stored at 10:00 yesterday still passes at
                    // 09:00 today (23 hours) but not at 11:00 (25 hours).
                    if (data != null && data?.EventID == SyriLorEventId && data?.AuthTime >= DateTime.Now.Subtract(new TimeSpan(1, 0, 0, 0)))
                    {
                        this.queuePassed = true;
                        this.inQueue = false;
                        OnQueuePassed().ConfigureAwait(false);
                    }
                    else
                    {
                        var queueEngine = new SyriLorEngine(Context, "YOUR_SYRILOR_CUSTOMER_ID", SyriLorEventId, this);
                        try
                        {
                            queueEngine.Run(Activity);
                        }
                        catch (Exception ex)
                        {
                            // If the queue engine cannot start, the page carries on as if the
                            // queue had passed.
                            this.queuePassed = true;
                            this.inQueue = false;
                            OnQueuePassed().ConfigureAwait(false);
                        }
                    }
                }
            }
            
            base.OnResume();
        }

        public override void OnStop()
        {
            // Watchers are cleared on every stop, so subclasses that need them must set them up
            // again when the page returns.
            if (this.ViewModel is BaseViewModel viewModel)
            {
                viewModel.ClearWatchers();
            }

            base.OnStop();
        }

        public override void OnStart()
        {
            base.OnStart();

            GA_TrackScreenName();
        }

        public override async void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            await ViewModel.PrepareForRecycle();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Called with no await from the queue callbacks; it uses the bundle kept in OnCreate to
        /// pick between InitAsync and PrepareForReUse, just as non-queueable pages do in OnCreate.
        /// </summary>
        public virtual async Task OnQueuePassed()
        {
            if(bundle == null)
            {
                await ViewModel.InitAsync();
            }
            else
            {
                await ViewModel.PrepareForReUse();
            }
        }

        public virtual void GoogleAdViewSetup()
        {
            var adUnitId = ViewModel.GoogleAdUnitId;
            // All three must hold: the OnScreenAdvertising feature flag, support from the subclass
            // and a non-empty ad unit id from the view model.
            if (_featureService.IsFeatureActive("OnScreenAdvertising") && AdsSupported && !string.IsNullOrEmpty(adUnitId))
            {
                CustomNativeAdView = new GoogleAdNativeView(Context);
                CustomNativeAdView.Rendered += OnCustomTemplateAdLoaded;
                CustomNativeAdView.Clicked += OnCustomTemplateAdClicked;
                CustomNativeAdView.LoadAdvert(adUnitId, null);
            }
        }

        /// <summary>
        /// An error, a disabled queue and an unavailable queue all let the page load, but none of
        /// them stores a token, so the queue is tried again on the next page instance.
        /// </summary>
        public virtual void OnError(Com.Syrilor.Androidsdk.Error p0, string p1)
        {
            OnQueuePassed().ConfigureAwait(false);
        }

        public virtual void OnQueueDisabled()
        {
            OnQueuePassed().ConfigureAwait(false);
        }

        public virtual void OnSyriLorUnavailable()
        {
            OnQueuePassed().ConfigureAwait(false);
        }
        

        public virtual void OnQueuePassed(QueuePassedInfo p0)
        {
            // Stores the pass time for this event so that OnResume can skip the queue for the next
            // day.
            BlobCache.UserAccount.InsertObject<SyriLorPassedToken>("SyriLorToken", new SyriLorPassedToken(SyriLorEventId, DateTime.Now));
            this.queuePassed = true;
            this.inQueue = false;
            OnQueuePassed().ConfigureAwait(false);
        }

        public virtual void OnQueueViewWillOpen()
        {
            inQueue = true;
        }

        protected virtual void OnCustomTemplateAdLoaded(object source, System.EventArgs args)
        {
            //Method is for child classes if they need to cusotmise the UI view after the ad is binded
        }

        protected virtual void OnCustomTemplateAdClicked(object source, System.EventArgs args)
        {
            // A tap on the ad turns the ad's deep link into a category URL and publishes it as an
            // advertising search; the publish task is not awaited.
            _ = _messengerHub.PublishAsync(new CategorySelectedMessage(_cmsUrlProvider.GetCMSCategoryUrl(CustomNativeAdView.DeepLink, SearchType.Discover, false), SearchType.Advertising));
        }
    }
}
