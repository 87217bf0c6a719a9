/*
 * Shows or hides this banner whenever the bound view model's BannerDismissed flag changes. When it
 * becomes true, a hide animation plays, and the banner is then hidden and a home web view refresh
 * message is published. When it becomes false, the banner is made visible and a show animation
 * plays. The property-changed subscription follows the binding context, with the old context
 * unsubscribed before the new one is subscribed.
 */
using System.ComponentModel;
using TinyMessenger;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.KeepMeInTheLoop
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeepMeInTheLoopBanner : ContentView
    {
        private readonly IEssentials _essentials;
        private readonly ITinyMessengerHub _messengerHub;
        /// <summary>
        /// Holds the subscribed context, because BindingContext already holds the new value when
        /// OnBindingContextChanged runs.
        /// </summary>
        private object? _bindingContext;

        public KeepMeInTheLoopBanner(IEssentials essentials, ITinyMessengerHub messengerHub)
        {
            _essentials = essentials;
            _messengerHub = messengerHub;
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Unsubscribing first stops a replaced context from still calling this handler.
            if (_bindingContext is INotifyPropertyChanged bindingContext)
            {
                bindingContext.PropertyChanged -= OnPropertyChanged;
            }

            _bindingContext = BindingContext;
            
            if (_bindingContext is INotifyPropertyChanged newBindingContext)
            {
                newBindingContext.PropertyChanged += OnPropertyChanged;
            }
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(KeepMeInTheLoopBannerViewModel.BannerDismissed))
            {
                // Notifications from contexts of any other type are ignored.
                if (BindingContext is KeepMeInTheLoopBannerViewModel model)
                {
                    if (model.BannerDismissed)
                    {
                        AnimatedHideContainer.Hide(() =>
                        {
                            // Run from Hide's callback and posted to the main thread, so the
                            // refresh message goes out only after the hide step.
                            _essentials.BeginInvokeOnMainThread(() =>
                            {
                                Banner.IsVisible = false;
                                _messengerHub.Publish(new HomeWebViewRefreshMessage());
                            });
                        });
                    }
                    else
                    {
                        // Visibility is restored before Show, so the animation plays on an element
                        // that is visible.
                        Banner.IsVisible = true;
                        AnimatedHideContainer.Show();
                    }
                }
            }
        }
    }
}
