/*
 * Base screen logic for the shopping bag, shared by concrete bag fragments that supply the popup
 * views. On resume it sends cart-view analytics, but only when the tab bar has finished
 * initialising or a side drawer is open, and it starts a background MasId restore. Edits to bag
 * items go to the shared view model only when the quantity or option really changed, and the cell
 * list is rebuilt afterwards. Removing an item shows a translated popup on the UI thread. Checkout
 * sanitises the bag before publishing the checkout message on the messenger hub.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using BranchXamarinSDK;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ViewModels;
using Next.Droid.Activities.Start;
using Next.Droid.Helpers;
using Object = Java.Lang.Object;

namespace Next.Droid.Fragments.Common
{
    /// <summary>
    /// Subclasses must assign the three InfoPopup properties before RemoveItemFromBagNotification
    /// runs, because its popup writes to them directly.
    /// </summary>
    public abstract class ShoppingBagBaseFragment : BaseViewModelFragment<TelmeZo.ViewModels.ShoppingBagViewModel>, IPersisted
    {
        public override string Title => string.Empty;
        public override bool IsStaticViewModel => true;

        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IClientSession _clientSession =  Ioc.Default.GetRequiredService<IClientSession>();
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IRealtimePersonalisationService _realtimePersonalisationService = Ioc.Default.GetRequiredService<IRealtimePersonalisationService>();
        
        protected RelativeLayout InfoPopupRelativeLayout { get; set; }
        protected TextView InfoPopupTitle { get; set; }
        protected TextView InfoPopupMessage { get; set; }
        
        /// <summary>
        /// A new array is built on each read, so a caller that changes its copy does not affect
        /// later animations.
        /// </summary>
        protected float[] AnimationValues => new float[] { 0, 1, 1, 0 };
        protected int AnimationDuration => 4000;

        /// <summary>
        /// ShoppingBag Init. The method to update the UI initially.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            // The timer starts before base initialisation, so the measured load time includes the
            // base setup.
            _loggingProvider.StartTimerAction("Timer.ShoppingBag.Load.FullyLoaded");
            base.OnCreate(savedInstanceState);
            
            HidePrimaryNavigation = false;
            ModalHeaderImageType = TelmeZo.Enumerations.PopUpHeaderImageType.None;
        }
        
        public override void OnResume()
        {
            base.OnResume();
            
            // Passing true matters because SendViewedAnalyticsEvents sends nothing when
            // isBagOpening is false, which is its default.
            SendViewedAnalyticsEvents(isBagOpening: true);
            
            // try to restore masid if we can
            _realtimePersonalisationService.RetrieveMasIdAsync().FireAndForget(null, nameof(OnResume));
        }

        /// <summary>
        /// Need to refresh the Analytics screen after the back pressed.
        /// </summary>
        protected void SendViewedAnalyticsEvents(bool isBagOpening = false)
        {
            var startTabbedActivity = Activity as StartTabbedActivity;
            
            // Because && binds tighter than ||, this reads ((tabbed activity and tab bar ready) or
            // drawer open) and opening. A StartPhoneActivity with its drawer open fires the events
            // even though it is not a StartTabbedActivity.
            if ((startTabbedActivity != null && startTabbedActivity.TabBarInitComplete
                || CheckDrawerIsOpen()) && isBagOpening)
            {
                // Analytics tracking screen name
                _analyticsService.TrackScreenName("Cart", "Cart", null);
                _analyticsService.TagEvent(BranchEventType.VIEW_CART);
            }
        }

        protected bool CheckDrawerIsOpen()
        {
            var isDrawerOpen = false;
            
            // Only StartPhoneActivity exposes a drawer. Any other activity, or a null
            // drawerLayout, yields false.
            if (Activity is StartPhoneActivity startPhoneActivity)
            {
                var drawerLayout = startPhoneActivity.drawerLayout;
                if (drawerLayout != null)
                    isDrawerOpen = drawerLayout.IsDrawerOpen(GravityCompat.Start) ||
                                   drawerLayout.IsDrawerOpen(GravityCompat.End);
            }

            return isDrawerOpen;
        }
        
        /// <summary>
        /// FirstOrDefault takes the first language in list order that is selected or default, so a
        /// default listed before the selected one wins. A missing country, language list or match
        /// falls back to "en-gb", so the result is true.
        /// </summary>
        protected bool HideExcludingBelowMessage() => (_clientSession.Country?.Languages?
                                                          .FirstOrDefault(l => l.IsSelected || l.IsDefault)
                                                          ?.LanguageCode ?? "en-gb").Equals("en-gb", StringComparison.OrdinalIgnoreCase);

        protected async Task CheckOutAsync()
        {
            // Sanitising is awaited first, so the checkout message is published only after the bag
            // has been sanitised.
            await ViewModel.SanitiseFlowersAsync();
            _messengerHub.PublishAsync(new CheckoutMessage());
        }

        protected async Task RefreshSessionBagAsync() {
            await ViewModel.RefreshSessionBag(false);
        }

        protected void ViewHolderAction_NavigateToProductPage(ShoppingBagItemViewModel itemViewModel)
        {
            ViewModel.NavigateToProductPage(itemViewModel.BagItem);
        }

        protected void ViewHolderAction_SavedItemProductImageClicked(AppSavedItem savedItem)
        {
            ViewModel.NavigateToProductPage(savedItem);
            // Navigation is requested first, and then the activity's back handling runs on the
            // current screen.
            Activity.OnBackPressed();
        }
        
        protected void RemoveItemFromBagNotification(MobileShoppingBagItem item)
        {
            var itemBrand = item.ItemBrand;
            // The null-conditional Length makes a null alternative compare as false, so the plain
            // Description is used for null or empty values.
            var itemText = item.AlternativeDescription?.Length > 0 ? item.AlternativeDescription : item.Description;

            // The brand prefix is skipped when the text already starts with it, using a
            // culture-sensitive, case-sensitive match. Brand "Acme" with text "Shirt" becomes
            // "Acme Shirt", while "Acme Shirt" stays unchanged.
            if (_valueProvider.ShowBrandOnNotificationAlertBoxText && !string.IsNullOrEmpty(itemBrand) && !itemText.StartsWith(itemBrand))
                itemText = itemBrand + " " + itemText;
            
            // The local function captures the final itemText and touches views, so it is passed to
            // RunOnUiThread rather than called directly.
            void movePopup()
            {
                InfoPopupTitle.Text = _translationProvider.Translate("ITEM REMOVED");
                InfoPopupMessage.Text = $"{_translationProvider.Translate("Your item")} " +
                                        $"{itemText} " +
                                        $"{_translationProvider.Translate("has been removed from your shopping bag")}.";
                    
                PopupAnimationHelper.PopupAnimation(AnimationValues, InfoPopupRelativeLayout, AnimationDuration, 0);
            }
            
            Activity.RunOnUiThread(movePopup);
        }

        protected async System.Threading.Tasks.Task ViewHolderAction_UpdateItem(ShoppingBagItemViewModel itemViewModel,
            int? quantity,  string optionNumber) {
            // The editing event is sent even when nothing changed and no update follows.
            itemViewModel.SendFirebaseDoneEditingEvent();

            // Unchanged values become null, so only the changed ones are sent. For a bag item with
            // quantity 2 and option "A", calling with (2, "B") results in UpdateItem(item, "B",
            // null).
            var newOption = itemViewModel.BagItem.OptionNo != optionNumber ? optionNumber : null;
            var newQuantity = itemViewModel.BagItem.Quantity == quantity ? null : quantity;

            if (newOption != null || newQuantity != null) {
                await ViewModel.UpdateItem(itemViewModel.BagItem, newOption, newQuantity);
                // The cells are rebuilt only after the awaited update completes. When neither
                // value changed, neither call happens.
                ViewModel.BuildBagCellItems();
            }
        }
    }
}
