/*
 * Shows a short-lived popup confirming that an item is in the shopping bag, anchored near the
 * bottom-end corner of the activity's content frame. ShowPopover looks up the matching entry in
 * the shared shopping bag view model, then on the UI thread runs the completion callback, inflates
 * the layout, creates and shows the popup, schedules its dismissal and fills in the buttons and
 * item details. When no entry matches, only the failure callback runs; an empty item number or
 * option code does nothing at all. The matched entry is kept in a field because the view-bag
 * button reads it later, and navigation is requested by publishing messages on MessageHub.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using AndroidX.Fragment.App;
using AndroidX.Core.Content;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using TelmeZo;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using AlmeTix.Shared;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.ViewModels.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Helpers
{
    /// <summary>
    /// Each instance is bound to one fragment, and each ShowPopover call creates a new popup rather
    /// than reusing an earlier one.
    /// </summary>
    public class AddToBagPopoverHelper
    {
        /// <summary>
        /// Invoked on the UI thread once a matching bag item is found, before the popup is built,
        /// so it still runs even when the fragment has no Context.
        /// </summary>
        public System.Action AddToBagCompleteDelegate { get; set; }
        /// <summary>
        /// Invoked on the UI thread only when both identifiers were given but no bag entry matched.
        /// </summary>
        public System.Action AddToBagFailedDelegate { get; set; }

        /// <summary>
        /// All services are resolved from Ioc.Default as the instance is created, and
        /// GetRequiredService throws when a service is unregistered, so every one of them must be
        /// registered before this helper is constructed.
        /// </summary>
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();        
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IShoppingBagViewModel _shoppingBagViewModel = Ioc.Default.GetRequiredService<IShoppingBagViewModel>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        /// <summary>
        /// Supplies the Context for inflating views and loading colours, and the Activity for the
        /// UI thread, the root frame and tab switching.
        /// </summary>
        private Fragment fragment;
        /// <summary>
        /// Overwritten by every ShowPopover call and read later by GoToShoppingBag when the
        /// view-bag button is clicked, so a second call before the click changes which item is
        /// published.
        /// </summary>
        private ShoppingBagItemViewModel bagItem;

        /// <summary>
        /// Pixel offsets computed in CreatePopupWindow and passed to ShowAtLocation.
        /// </summary>
        private double popupOriginX, popupOriginY;

        public AddToBagPopoverHelper(Fragment frag)
        {
            fragment = frag;
        }

        /// <summary>
        /// Both itemNumber and optionCode must be non-empty; when customItemReference is given, it
        /// replaces optionCode as the second lookup key.
        /// </summary>
        public void ShowPopover(string itemNumber, string optionCode, string customItemReference = "")
        {
            if (!string.IsNullOrEmpty(itemNumber) && !string.IsNullOrEmpty(optionCode))
            {
                // Get the specific bag item
                bagItem = GetBagItem(itemNumber, optionCode, customItemReference) as ShoppingBagItemViewModel;

                if (bagItem != null)
                {
                    // With no Activity nothing runs at all, not even the completion callback.
                    fragment?.Activity?.RunOnUiThread(() => {

                        AddToBagCompleteDelegate?.Invoke();

                        if (fragment?.Context != null)
                        {
                            // Inflated with no parent, so the popup window becomes the only
                            // container of this view.
                            var layout = LayoutInflater.From(fragment.Context).Inflate(Resource.Layout.bag_notification_view, null);
                            // CreatePopupWindow also shows the popup, so it is already on screen
                            // while the following steps translate and style its contents.
                            var addToBagPopup = this.CreatePopupWindow(layout);

                            TextView notiAddedLabel = layout.FindViewById<TextView>(Resource.Id.bagNotification_addedLabel);
                            // The label's layout text is used as the translation key.
                            notiAddedLabel.Text = notiAddedLabel.Text.Translate();
                            _labelStyleApplicator.ApplyStyle(notiAddedLabel, ControlStyleIds.BagNotificationItemAddedLabel);

                            Button notiViewBagButton = layout.FindViewById<Button>(Resource.Id.bagNotification_viewBagButton);
                            notiViewBagButton.Translate();

                            // A Handler created without arguments uses the current thread's
                            // looper, which is the UI thread here, so the popup closes itself 2500
                            // ms after being shown unless a button closed it first.
                            _= new Handler().PostDelayed(() => addToBagPopup?.Dismiss(), 2500);
                            this.SetupViewBagButton(layout, addToBagPopup);

                            this.SetupCheckoutButton(layout, addToBagPopup);

                            this.SetupBagItemDetails(layout, bagItem);
                        }
                    });
                    // Returning here keeps the failure callback below from also running on the
                    // success path.
                    return;
                }

                fragment?.Activity?.RunOnUiThread(() => {
                    AddToBagFailedDelegate?.Invoke();
                }); 

            }
        }

        /// <summary>
        /// Matches the item number case-insensitively; without a custom reference the option number
        /// must match exactly, while with one the custom reference must match and the option code
        /// is ignored. Returns the first match, or null when nothing matches or the view model or
        /// its list is null.
        /// </summary>
        private IShoppingBagItemViewModel GetBagItem(string itemNumber, string optionCode, string customItemReference = "")
        {
            if (string.IsNullOrEmpty(customItemReference))
            {
                return _shoppingBagViewModel?.BagItems?.FirstOrDefault(bi => bi?.BagItem?.ItemNumber?.Equals(itemNumber, StringComparison.OrdinalIgnoreCase) == true && bi?.BagItem?.OptionNo == optionCode );
            }

            return _shoppingBagViewModel?.BagItems?.FirstOrDefault(bi => bi?.BagItem?.ItemNumber?.Equals(itemNumber, StringComparison.OrdinalIgnoreCase) == true && bi?.BagItem?.CustomItemReference == customItemReference);
        }

        /// <summary>
        /// Branded markdown takes precedence: an item that is both branded markdown and a discount
        /// gets only the "Offer" label, and an item that is neither gets no sale label.
        /// </summary>
        private void SetupBagItemDetails(View layout, ShoppingBagItemViewModel bagItem)
        {
            this.SetupItemInfoBackground(layout);
            this.SetupTitleAndBrand(layout, bagItem);
            this.SetupImage(layout, bagItem);
            this.SetupSizeText(layout, bagItem);
            this.SetupPrice(layout, bagItem);
            this.SetupStockText(layout, bagItem);
            this.SetupFlowersNotice(layout, bagItem);

            if (bagItem?.IsBrandedMarkdownItem == true)
            {
                SetupBrandedMarkdown(layout);
            }

            else if (bagItem?.BagItem?.IsDiscount == true)
            {
                SetupSaleEventText(layout);
            }
        }

        /// <summary>
        /// Uses a different label id from SetupSaleEventText, so at most one of the two sale labels
        /// is made visible.
        /// </summary>
        private void SetupBrandedMarkdown(View layout)
        {
            var bagItemSaleLabel = layout.FindViewById<TextView>(Resource.Id.BagNotificationItemSaleLabel);
            _labelStyleApplicator.ApplyStyle(bagItemSaleLabel, ControlStyleIds.BagNotificationPriceLabel);
            bagItemSaleLabel.Visibility = ViewStates.Visible;
            bagItemSaleLabel.Text = "Offer".Translate();
            bagItemSaleLabel.SetTextColor(_colorResources.BrandedMarkdownColor.ToAndroid());
        }

        private void SetupSaleEventText(View layout)
        {
            var bagItemSaleLabel = layout.FindViewById<TextView>(Resource.Id.bagNotification_saleLabel);
            _labelStyleApplicator.ApplyStyle(bagItemSaleLabel, ControlStyleIds.BagNotificationPriceLabel);
            bagItemSaleLabel.Visibility = ViewStates.Visible;
            bagItemSaleLabel.Text = _translationProvider.Translate("Sale Price");
            bagItemSaleLabel.SetTextColor(_colorResources.OtherSaleColor.ToAndroid());
        }

        /// <summary>
        /// Reads the currency from the static ClientSession.Current rather than the injected
        /// session; a null result from formatting becomes an empty string.
        /// </summary>
        private void SetupPrice(View layout, ShoppingBagItemViewModel bagItem)
        {
            TextView notiItemPrice = layout.FindViewById<TextView>(Resource.Id.bagNotification_itemPriceLabel);
            _labelStyleApplicator.ApplyStyle(notiItemPrice, ControlStyleIds.BagNotificationPriceLabel);

            notiItemPrice.Text = ClientSession.Current.ContentConfig.Currency.FormattedPrice(bagItem?.BagItem?.Price, false) ?? string.Empty;
        }

        /// <summary>
        /// The image is loaded only when the URL, the image view and the item are all non-null;
        /// otherwise the view keeps whatever the layout defines.
        /// </summary>
        private void SetupImage(View layout, ShoppingBagItemViewModel bagItem)
        {
            ImageView notiItemImage = layout.FindViewById<ImageView>(Resource.Id.bagNotification_itemImage);
            var imgUrl = UrlHelper.GetBagItemImageUrl(_valueProvider, bagItem?.BagItem);
            if (imgUrl != null && notiItemImage != null && bagItem != null)
            {
                this.LoadImage(imgUrl, notiItemImage, bagItem);
            }
        }

        private void SetupItemInfoBackground(View layout)
        {
            LinearLayout itemInfoView = layout.FindViewById<LinearLayout>(Resource.Id.bag_item_info_view);
            _viewStyleApplicator.ApplyStyle(itemInfoView, ControlStyleIds.BagItemInfoView);

            LinearLayout popupView = layout.FindViewById<LinearLayout>(Resource.Id.bag_notification_view);
            _viewStyleApplicator.ApplyStyle(popupView, ControlStyleIds.BagNotificationView);
        }

        private void SetupTitleAndBrand(View layout, ShoppingBagItemViewModel bagItem)
        {
            var itemTitle = layout.FindViewById<TextView>(Resource.Id.bagNotification_itemTitle);
            var itemBrand = layout.FindViewById<TextView>(Resource.Id.bagNotification_itemBrand);

            // The conditional binds before the null-coalescing operator, so a non-empty
            // AlternativeDescription wins, otherwise Description is used, and a null Description
            // becomes "".
            itemTitle.Text = !string.IsNullOrEmpty(bagItem?.BagItem?.AlternativeDescription) ? bagItem?.BagItem?.AlternativeDescription : bagItem?.BagItem?.Description ?? "";

            // The brand label is filled and styled only when the app value enables it; otherwise
            // it is removed from the layout entirely.
            if (_valueProvider.ShowBrandLabelOnAddToBagPopup)
            {
                itemBrand.Text = !string.IsNullOrEmpty(bagItem?.BagItem?.ItemBrand) ? bagItem?.BagItem?.ItemBrand : string.Empty;
                _labelStyleApplicator.ApplyStyle(itemBrand, ControlStyleIds.BagNotificationBrandLabel);
            }
            else
            {
                itemBrand.Visibility = ViewStates.Gone;
            }

            _labelStyleApplicator.ApplyStyle(itemTitle, ControlStyleIds.BagNotificationTitleLabel);
        }

        private void SetupSizeText(View layout, ShoppingBagItemViewModel bagItem)
        {
            TextView notiItemSize = layout.FindViewById<TextView>(Resource.Id.bagNotification_itemSizeLabel);
            _labelStyleApplicator.ApplyStyle(notiItemSize, ControlStyleIds.BagNotificationDetailLabel);
            // Builds the translated "Size" prefix plus ": " and the description, so a size of "M"
            // shows as "Size: M" in English, and a missing size leaves just the prefix and colon.
            notiItemSize.Text = ("Size".Translate()) + ": " + (bagItem?.BagItem?.SizeDescription ?? string.Empty);
        }

        private PopupWindow CreatePopupWindow(View layout)
        {
            // Creating the popup needs fragment.Context, which ShowPopover has already checked for
            // null.
            var addToBagPopup = new PopupWindow(fragment.Context);
            addToBagPopup.SetBackgroundDrawable(null);
            addToBagPopup.SetBackgroundDrawable(ContextCompat.GetDrawable(fragment.Context, Resource.Drawable.rounded_bag_popup));

            // The width is fixed at 300 dips converted to pixels, while the height follows the
            // content.
            addToBagPopup.Width = _pixelDipConverter.GetPixelFromDips(300);
            addToBagPopup.Height = ViewGroup.LayoutParams.WrapContent;
            addToBagPopup.ContentView = layout;
            // A focusable popup takes input focus away from the activity while it is open.
            addToBagPopup.Focusable = true;

            // set the popup window in bottom-end corner
            FrameLayout rootView = fragment.Activity.FindViewById<FrameLayout>(Resource.Id.content_frame);
            // Offsets are measured from the bottom-end corner because of the gravity used below.
            // For right-to-left languages x is the root width minus 20 dips, so a 1080 px frame at
            // 3 px per dip gives 1020; otherwise x is 20 dips, or 60 px at that density.
            popupOriginX = _clientSession.Country.SelectedLanguage.IsRightToLeft
                ? rootView.Width - _pixelDipConverter.GetPixelFromDips(20)
                : _pixelDipConverter.GetPixelFromDips(20);
            // Places the popup 140 dips up from the bottom edge of the content frame.
            popupOriginY = _pixelDipConverter.GetPixelFromDips(140);

            // show the popup window
            addToBagPopup.ShowAtLocation(rootView, GravityFlags.Bottom | GravityFlags.End, (int)popupOriginX, (int)popupOriginY);
            // Returned so that the timed dismissal and both buttons close the same window.
            return addToBagPopup;
        }

        /// <summary>
        /// Clicking logs an analytics event, closes the popup and then asks for the shopping bag to
        /// be shown.
        /// </summary>
        private void SetupViewBagButton(View layout, PopupWindow addToBagPopup)
        {
            Button notiViewBagButton = layout.FindViewById<Button>(Resource.Id.bagNotification_viewBagButton);
            _buttonStyleApplicator.ApplyStyle(notiViewBagButton, ControlStyleIds.BagNotificationViewBagButton);
            notiViewBagButton.Click += (s, ev) =>
            {
                // Analytics
                _analytics.SendEventToFirebase(
                    "PDP",
                    _firebaseStrings.ViewCart,
                    "opened");

                // Closing the popup before navigating keeps it from staying over the next screen.
                addToBagPopup?.Dismiss();
                this.GoToShoppingBag();
            };
        }

        /// <summary>
        /// The label is filled from the item's stock message. The status is lower-cased before
        /// matching, so "SoldOut" matches "soldout"; "delayed" and "soldout" get their own colours,
        /// and every other value, including null or empty, gets the indicator colour.
        /// </summary>
        private void SetupStockText(View layout, ShoppingBagItemViewModel bagItem)
        {
            TextView notiItemSize = layout.FindViewById<TextView>(Resource.Id.bagNotification_itemStockLabel);
            notiItemSize.Text = bagItem?.BagItem?.StockMessage ?? "";

            var stockStatusString = bagItem?.BagItem?.StockStatus?.ToLower() ?? "";
            switch (stockStatusString)
            {
                case "delayed":
                    notiItemSize.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(fragment.Context, Resource.Color.luxury)));
                    break;
                case "soldout":
                    notiItemSize.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(fragment.Context, Resource.Color.errorText)));
                    break;
                default:
                    notiItemSize.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(fragment.Context, Resource.Color.indicatorText)));
                    break;
            }
        }

        /// <summary>
        /// Checkout is usable only while the bag's item quantity count is above zero; otherwise the
        /// button is half-transparent and disabled, so its click handler cannot fire.
        /// </summary>
        private void SetupCheckoutButton(View layout, PopupWindow addToBagPopup)
        {
            Button checkoutButton = layout.FindViewById<Button>(Resource.Id.bagNotification_checkoutButton);
            _buttonStyleApplicator.ApplyStyle(checkoutButton, ControlStyleIds.PrimaryPushButton);
            checkoutButton.Translate();

            // A null view model counts as an empty bag.
            var itemQtyCount = _shoppingBagViewModel?.ItemQtyCount ?? 0;
            if (itemQtyCount > 0)
            {
                checkoutButton.Alpha = 1f;
                checkoutButton.Enabled = true;
            }
            else
            {
                checkoutButton.Alpha = 0.5f;
                checkoutButton.Enabled = false;
            }
            // Forces a redraw so the alpha and enabled state show at once.
            checkoutButton.Invalidate();

            checkoutButton.Click += (s, ev) =>
            {
                // Analytics
                _analytics.SendEventToFirebase(
                    "PDP",
                    "pdp_start_checkout",
                    "opened");

                addToBagPopup?.Dismiss();
                // With the tab bar feature on, the bag tab is selected first; when the activity is
                // not a StartTabbedActivity the cast gives null and no tab switches, but the
                // checkout message is published either way.
                if (_featureService.IsFeatureActive("AndroidTabBar", null))
                {
                    (fragment.Activity as StartTabbedActivity)?.SwitchTab(ValvaVexTab.Bag);
                }
                GoToCheckout();
            };

        }

        /// <summary>
        /// Glide is bound to the current activity from Xamarin.Essentials rather than the
        /// fragment's own activity.
        /// </summary>
        private void LoadImage(string imgUrl, ImageView imageView, ShoppingBagItemViewModel bagitem)
        {
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imgUrl).Into(imageView);
            System.Console.WriteLine("LoadImage forAB " + imgUrl);
        }

        /// <summary>
        /// The returned task is not awaited, so the click handler finishes without waiting for
        /// subscribers.
        /// </summary>
        private void GoToCheckout()
        {
            MessageHub.Current.PublishAsync(new CheckoutMessage());
        }

        private void GoToShoppingBag()
        {
            // Publishes the bag item stored by the latest ShowPopover call, not one passed in.
            MessageHub.Current.Publish(new ViewShoppingBagMessage(bagItem.BagItem));
        }

        /// <summary>
        /// The notice is shown only for items whose custom type is "Flowers", case-insensitive; for
        /// every other item the notice and the add-on text are both hidden.
        /// </summary>
        private void SetupFlowersNotice(View layout, ShoppingBagItemViewModel bagItem)
        {
            var flowersNotice = layout.FindViewById<LinearLayout>(Resource.Id.flowers_notice);
            var flowersNoticeText = layout.FindViewById<TextView>(Resource.Id.flowers_notice_text);
            var withAddonText = layout.FindViewById<TextView>(Resource.Id.with_addon_text);

            if ("Flowers".Equals(bagItem?.BagItem.CustomItemType, StringComparison.OrdinalIgnoreCase))
            {
                flowersNotice.Visibility = ViewStates.Visible;

                // Counts bag entries that share this item's custom reference and have type
                // "Addon". With reference R on the flowers item and two add-ons also carrying R,
                // the count is 2; the flowers item itself passes the filter but is not counted.
                var addonsCount = _shoppingBagViewModel.BagItems.Where(bi => bi.BagItem.CustomItemReference == bagItem.BagItem.CustomItemReference).Count(oi => "Addon".Equals(oi.BagItem.CustomItemType, StringComparison.OrdinalIgnoreCase));

                if (addonsCount > 0)
                {
                    // With a count of 2, this shows the translated text with {0} replaced by 2.
                    withAddonText.Text = string.Format(_translationProvider.Translate("With {0} Additional Gift"), addonsCount);
                    withAddonText.Visibility = ViewStates.Visible;
                }
                else
                {
                    withAddonText.Visibility = ViewStates.Gone;
                }

                flowersNoticeText.Text = _translationProvider.Translate("We'll hold your flowers order for 30 minutes");

                _labelStyleApplicator.ApplyStyle(flowersNoticeText, ControlStyleIds.BagNotificationDetailLabel);
                _labelStyleApplicator.ApplyStyle(withAddonText, ControlStyleIds.BagNotificationDetailLabel);
            }
            else
            {
                flowersNotice.Visibility = ViewStates.Gone;
                withAddonText.Visibility = ViewStates.Gone;
            }
        }
    }
}
