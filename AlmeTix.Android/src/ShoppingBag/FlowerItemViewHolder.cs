/*
 * Shows a flower or add-on gift row in the shopping bag. The constructor finds the views, styles
 * the labels whose look never changes and listens for clicks on the remove button and image.
 * SetupViewHolder fills every view from the bound BagCellItem and chooses the header's visibility,
 * text and style per item. It sets the stock colour through UpdateStockAvailabilityText. The item
 * id, number and image are kept in fields so OnClick can run the owner's remove command. It can
 * also publish a ProductSelectedMessage and then leave the current screen with a back press.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Content;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using Xamarin.Essentials;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Resources;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Messages;

namespace AlmeTix.Android.ShoppingBag
{
    public class FlowerItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        readonly TextView _giftAddOnHeader;
        readonly ImageView _giftImage;
        readonly TextView _giftTitle;
        readonly TextView _giftPrice;
        readonly TextView _giftSize;
        readonly TextView _giftQty;
        readonly TextView _giftCardMessage;
        readonly TextView _giftProductCode;
        readonly TextView _giftStock;
        readonly TextView _giftRemoveButton;
        readonly IAsyncRelayCommand<int> _giftRemoveCommand;
        readonly IAndroidLabelButtonStyleApplicator _androidLabelButtonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelButtonStyleApplicator>();
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        readonly IItemCodeFormatProvider _itemCodeFormatProvider = Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();
        readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        int _itemId;
        string _itemNumber;
        string _itemImage;

        public FlowerItemViewHolder(View itemView, IAsyncRelayCommand<int> removeGiftCommand) : base(itemView)
        {
            _giftRemoveCommand = removeGiftCommand;

            _giftAddOnHeader = itemView.FindViewById<TextView>(Resource.Id.FlowerItemFirstAddOnHeader);
            _giftImage = itemView.FindViewById<ImageView>(Resource.Id.FlowerItemImage);
            _giftTitle = itemView.FindViewById<TextView>(Resource.Id.FlowerItemTitle);
            _giftPrice = itemView.FindViewById<TextView>(Resource.Id.FlowerItemPrice);
            _giftSize = itemView.FindViewById<TextView>(Resource.Id.FlowerItemSize);
            _giftQty = itemView.FindViewById<TextView>(Resource.Id.FlowerItemQty);
            _giftCardMessage = itemView.FindViewById<TextView>(Resource.Id.FlowerItemGiftMessage);
            _giftProductCode = itemView.FindViewById<TextView>(Resource.Id.FlowerItemProductCode);
            _giftStock = itemView.FindViewById<TextView>(Resource.Id.FlowerItemStock);
            _giftRemoveButton = itemView.FindViewById<TextView>(Resource.Id.FlowerItemRemoveButton);

            // Only the labels whose style never changes are styled here. The header and remove
            // button get their styles in SetupViewHolder on every bind.
            _labelStyleApplicator.ApplyStyle(_giftTitle,"BagGiftOfferTitleLabel");
            _labelStyleApplicator.ApplyStyle(_giftPrice,"BagGiftOfferTitleLabel");
            _labelStyleApplicator.ApplyStyle(_giftSize,"BagGiftOfferSubtitleLabel");
            _labelStyleApplicator.ApplyStyle(_giftQty,"BagGiftOfferSubtitleLabel");
            _labelStyleApplicator.ApplyStyle(_giftCardMessage,"BagGiftOfferSubtitleLabel");
            _labelStyleApplicator.ApplyStyle(_giftProductCode,"BagItemProductCodeLabel");
            _labelStyleApplicator.ApplyStyle(_giftStock,"BagStockLabel");
            
            _giftRemoveButton.SetOnClickListener(this);
            _giftImage.SetOnClickListener(this);
        }

        /// <summary>
        /// A null cell, view model or bag item changes nothing, so a recycled holder keeps its
        /// previous texts and stored values.
        /// </summary>
        public void SetupViewHolder(BagCellItem giftCellItem)
        {
            var viewModel = giftCellItem?.BagItemViewModel;
            MobileShoppingBagItem mobileShoppingBagItem = viewModel?.BagItem;

            if (mobileShoppingBagItem is not null)
            {
                // This is an exact, case-sensitive match. Any other CustomItemType, including
                // null, hides the card message and shows the header only for a first add-on.
                bool isFlowerItem = mobileShoppingBagItem.CustomItemType == "Flowers";
                _itemId = mobileShoppingBagItem.ItemID;
                _itemNumber = mobileShoppingBagItem.ItemNumber;
                _itemImage = mobileShoppingBagItem.Image;
                // A first add-on shows "You've added these extra gifts" in subtitle style. A
                // flower item that isn't a first add-on shows "Delivery to Recipients Address" in
                // title style. Anything else is hidden, though its header text is still set.
                _giftAddOnHeader.Visibility = (isFlowerItem || mobileShoppingBagItem.IsFirstAddon) ? ViewStates.Visible : ViewStates.Gone;
                _giftAddOnHeader.Text = mobileShoppingBagItem.IsFirstAddon ?
                    (_translationProvider.Translate("You've added these extra gifts") ?? "")
                    : _translationProvider.Translate("Delivery to Recipients Address") ?? "";

                _giftTitle.Text = mobileShoppingBagItem.Description ?? string.Empty;
                // If the content config or currency is null, the price label ends up null.
                _giftPrice.Text = _clientSession.ContentConfig?.Currency?.FormattedPrice(string.Format("{0:N2}", mobileShoppingBagItem.PriceFormatted), false);
                _giftSize.Text = _translationProvider.Translate("Size") + ": " + (mobileShoppingBagItem.SizeDescription ?? string.Empty);
                _giftQty.Text = string.Format("{0}: {1}", _translationProvider.Translate("Qty"), mobileShoppingBagItem.Quantity);
                _giftCardMessage.Visibility = isFlowerItem ? ViewStates.Visible : ViewStates.Gone;
                // A null or empty personalised message falls back to "No Card Requested", so the
                // label reads like "Gift Message: No Card Requested" after translation.
                var giftMessage = string.IsNullOrEmpty(mobileShoppingBagItem.CustomItemPersonalisedMessage) ? _translationProvider.Translate("No Card Requested") : mobileShoppingBagItem.CustomItemPersonalisedMessage;
                _giftCardMessage.Text = _translationProvider.Translate("Gift Message") + ": " + giftMessage;
                // The product code shows the item number with dashes added. Unlike the e-voucher
                // row, no publication code is appended.
                _giftProductCode.Text = _itemCodeFormatProvider.AddDashesInItemCode(mobileShoppingBagItem.ItemNumber);
                UpdateStockAvailabilityText(mobileShoppingBagItem);
                _giftRemoveButton.Text = _translationProvider.Translate("REMOVE");

                Bumptech.Glide.Glide.With(Platform.CurrentActivity)
                    .Load(_itemImage ?? string.Empty)
                    .Into(_giftImage);

                // This is re-applied on each bind because a recycled holder may move between first
                // add-on and other items, and the header's style must follow.
                _labelStyleApplicator.ApplyStyle(_giftAddOnHeader,(mobileShoppingBagItem.IsFirstAddon ? "BagGiftOfferSubtitleLabel" : "BagGiftOfferTitleLabel"));
                _androidLabelButtonStyleApplicator.ApplyStyle(_giftRemoveButton, "RoundBorderedButton");
            }
        }

        /// <summary>
        /// StockStatus is mapped to a text colour. "delayed" and "soldout" match ignoring case, so
        /// "SoldOut" gets the out-of-stock colour. Null or any other status keeps the in-stock
        /// colour, and the message text is copied from the item unchanged.
        /// </summary>
        private void UpdateStockAvailabilityText(MobileShoppingBagItem mobileShoppingBagItem)
        {
            var stockTextColor = _colorResources.InStockTextColor;
            if (string.Equals(mobileShoppingBagItem.StockStatus, "delayed", StringComparison.OrdinalIgnoreCase))
            {
                stockTextColor = _colorResources.DelayedTextColor;
            }
            else if (string.Equals(mobileShoppingBagItem.StockStatus, "soldout", StringComparison.OrdinalIgnoreCase))
            {
                stockTextColor = _colorResources.OutOfStockTextColor;
            }
            _giftStock.SetTextColor(stockTextColor.ToAndroid());

            _giftStock.Text = mobileShoppingBagItem.StockMessage;
        }

        public void OnClick(View v)
        {
            if (v.Id == _giftRemoveButton.Id)
            {
                // Execute starts the async remove command with the id from the last bind, and the
                // click handler doesn't wait for it.
                _giftRemoveCommand.Execute(_itemId);
            }
            else
            {
                
                // Any click that isn't the remove button comes from the image. The message goes
                // out with showingProductDetails set to false, and it is published before the back
                // press below.
                ProductSelectedMessage productSelectedMessage = new ProductSelectedMessage(itemNumber: _itemNumber, showingProductDetails: false, sourceContext: SourceContextType.ShoppingBag, image: _itemImage);
                _messengerHub.PublishAsync(productSelectedMessage);
                // GetActivity finds the hosting activity from the item view's context. If the
                // context or activity is null, the back press is skipped.
                ItemView.Context?.GetActivity()?.OnBackPressed();
            }
        }
    }
}
