/*
 * A RecyclerView holder that shows one gift card row in the shopping bag. The constructor finds
 * the row's child views, applies named styles, sets the translated Remove caption, and registers
 * itself as click listener for the remove button and the image. SetupViewHolder fills the labels
 * from a BagCellItem and stores the item id. OnClick then runs the injected remove command with
 * that id. The services come from Ioc.Default in field initialisers, which run before the
 * constructor body uses them.
 */
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.ShoppingBag;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using static Android.Views.View;
using AlmeTix.Shared.Services.Order;
using TinyMessenger;

namespace AlmeTix.Android.ShoppingBag
{
    public class GiftCardItemViewHolder : RecyclerView.ViewHolder, IOnClickListener
    {
        private readonly global::Android.Widget.ImageView _imageView;
        private readonly global::Android.Widget.TextView _titleLabel;
        private readonly global::Android.Widget.TextView _priceLabel;
        private readonly global::Android.Widget.TextView _qtyLabel;
        private readonly global::Android.Widget.TextView _giftCardMessageLabel;
        private readonly global::Android.Widget.TextView _itemCodeLabel;
        private readonly global::Android.Widget.TextView _stockMessage;
        private readonly global::Android.Widget.TextView _removeButton;
        /// <summary>
        /// GetRequiredService throws if a service is not registered, so a missing registration
        /// fails when the holder is created rather than when a row is bound.
        /// </summary>
        private readonly IAndroidLabelButtonStyleApplicator _labelButtonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelButtonStyleApplicator>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider = Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();
        private readonly IPriceFormatProvider _priceFormatProvider = Ioc.Default.GetRequiredService<IPriceFormatProvider>();

        /// <summary>
        /// Provided by whoever creates the holder; it runs with the id stored by the latest
        /// SetupViewHolder call.
        /// </summary>
        private readonly IAsyncRelayCommand<int> _giftCardRemoveCommand;

        public GiftCardItemViewHolder(global::Android.Views.View itemView, IAsyncRelayCommand<int> removeGiftCardCommand) : base(itemView)
        {
            _giftCardRemoveCommand = removeGiftCardCommand;
            _imageView = itemView.FindViewById<global::Android.Widget.ImageView>(Resource.Id.GiftCardItemImage);
            _titleLabel = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.GiftCardItemTitle);
            _priceLabel = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.GiftCardItemPrice);
            _qtyLabel = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.GiftCardItemQty);
            _giftCardMessageLabel = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.GiftCardGiftMessage);
            _itemCodeLabel = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.GiftCardItemCode);
            _stockMessage = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.GiftCardItemStock);
            _removeButton = itemView.FindViewById<global::Android.Widget.TextView>(Resource.Id.GiftCardItemRemoveButton);

            // Styles and the caption are set once per holder, not on every bind, because
            // RecyclerView reuses this holder for different rows.
            _labelStyleApplicator.ApplyStyle(_titleLabel, "BagItemHeaderLabel");
            _labelStyleApplicator.ApplyStyle(_priceLabel, "BagItemPriceLabel");
            _labelStyleApplicator.ApplyStyle(_qtyLabel, "BagItemQuantityLabel");
            _labelStyleApplicator.ApplyStyle(_giftCardMessageLabel, "BagItemQuantityLabel");
            _labelStyleApplicator.ApplyStyle(_itemCodeLabel, "BagItemProductCodeLabel");
            _labelStyleApplicator.ApplyStyle(_stockMessage, "BagStockLabel");
            _removeButton.Text = _translationProvider.Translate("Remove");
            _labelButtonStyleApplicator.ApplyStyle(_removeButton, "RoundBorderedButton");
            // Clicks on the image also arrive in OnClick, which acts only when the view's id is
            // the remove button's id.
            _removeButton.SetOnClickListener(this);
            _imageView.SetOnClickListener(this);
        }

        /// <summary>
        /// These fields are overwritten on every bind, because a recycled holder moves between
        /// items; _itemId is what a remove tap sends.
        /// </summary>
        private int _itemId;
        private string _itemNumber;
        private string _itemImage;

        public void SetupViewHolder(BagCellItem evoucherCellItem)
        {
            // If the cell, its view model or the item is null, nothing is updated, and the views
            // and _itemId keep the values from the previous bind.
            var item = evoucherCellItem?.BagItemViewModel?.BagItem;
            if (item != null)
            {
                _itemId = item.ItemID;
                _itemNumber = _itemCodeFormatProvider.AddDashesInItemCode(item.ItemNumber + item.PublicationCode);
                _itemImage = item.Image;
                _titleLabel.Text = item.Description ?? string.Empty;
                // The "N2" format gives two decimals with group separators, so a parsed 1234.5
                // reads "1,234.50" under an English culture before currency formatting. If
                // ContentConfig or Currency is null, the label's text is set to null.
                _priceLabel.Text = _clientSession.ContentConfig?.Currency?.FormattedPrice(string.Format("{0:N2}", _priceFormatProvider.ParsePrice(item.Price)), false);
                _qtyLabel.Text = $"{_translationProvider.Translate("Qty")}: {item.Quantity}";
                _itemCodeLabel.Text = _itemCodeFormatProvider.AddDashesInItemCode(item.ItemNumber + item.PublicationCode);
                var message = item.CustomItemPersonalisedMessage;
                // The caption is built even when the message is empty; the next line hides the
                // label in that case.
                _giftCardMessageLabel.Text = _translationProvider.Translate("Gift Message") + ": " + message;
                _giftCardMessageLabel.Visibility = string.IsNullOrEmpty(message) ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
                // The stock text is always given the in-stock colour, whatever message the item
                // carries.
                _stockMessage.SetTextColor(_colorResources.InStockTextColor.ToAndroid());
                _stockMessage.Text = item.StockMessage;
                // A null image becomes an empty string, so Glide never receives a null model.
                Glide.With(Platform.CurrentActivity).Load(_itemImage ?? string.Empty).Into(_imageView);
            }
        }

        public void OnClick(global::Android.Views.View v)
        {
            // The ids are compared rather than the view objects themselves.
            if (v.Id == _removeButton.Id)
            {
                _giftCardRemoveCommand.Execute(_itemId);
            }
        }
    }
}
