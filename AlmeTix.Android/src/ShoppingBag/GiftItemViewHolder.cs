/*
 * Shows a free-gift row in the shopping bag that the user can remove or tap to view. The
 * constructor finds and styles every label once and listens for clicks on the remove button and
 * image. SetupViewHolder fills the views from the bound BagCellItem and stores the item id, number
 * and image. OnClick uses those stored values either to run the remove command supplied by the
 * owner or to publish a ProductSelectedMessage on the shared hub. UpdateStockAvailabilityText
 * picks the stock text colour from the item's stock status.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Content;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ShoppingBag;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Android.ShoppingBag
{
	public class GiftItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		ImageView _giftImage;
		TextView _giftTitle;
		TextView _giftPrice;
		TextView _giftSize;
		TextView _giftQty;
		TextView _freeGiftText;
		TextView _giftStock;
		TextView _giftRemoveButton;

        /// <summary>
        /// The owner supplies this command. This row only runs it with the stored item id and never
        /// checks whether it can execute.
        /// </summary>
        readonly IAsyncRelayCommand<int> _giftRemoveCommand;
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        int _itemId;
        string _itemNumber;
        string _itemImage;

        readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        public GiftItemViewHolder(View itemView, IAsyncRelayCommand<int> removeGiftCommand) : base(itemView)
		{
            _giftRemoveCommand = removeGiftCommand;

            _giftImage = itemView.FindViewById<ImageView>(Resource.Id.GiftItemImage);
            _giftTitle = itemView.FindViewById<TextView>(Resource.Id.GiftItemTitle);
            _giftPrice = itemView.FindViewById<TextView>(Resource.Id.GiftItemPrice);
            _giftSize = itemView.FindViewById<TextView>(Resource.Id.GiftItemSize);
            _giftQty = itemView.FindViewById<TextView>(Resource.Id.GiftItemQty);
            _freeGiftText = itemView.FindViewById<TextView>(Resource.Id.FreeGiftItemText);
            _giftStock = itemView.FindViewById<TextView>(Resource.Id.GiftItemStock);
            _giftRemoveButton = itemView.FindViewById<TextView>(Resource.Id.GiftItemRemoveButton);

			_labelStyleApplicator.ApplyStyle(_giftRemoveButton,"BagGiftBannerLabel");
			_labelStyleApplicator.ApplyStyle(_giftTitle,"BagGiftOfferTitleLabel");
			_labelStyleApplicator.ApplyStyle(_giftPrice,"BagGiftOfferTitleLabel");
			_labelStyleApplicator.ApplyStyle(_giftSize,"BagGiftOfferSubtitleLabel");
			_labelStyleApplicator.ApplyStyle(_giftQty,"BagGiftOfferSubtitleLabel");
			_labelStyleApplicator.ApplyStyle(_freeGiftText,"BagGiftPriceSubtextLabel");
			_labelStyleApplicator.ApplyStyle(_giftStock,"BagStockLabel");

			// The remove control is a label styled as a banner. Its rounded look comes from this
			// drawable background rather than from a button style.
			_giftRemoveButton.SetBackground(ContextCompat.GetDrawable(itemView.Context, Resource.Drawable.rounded_corner));
			_giftRemoveButton.SetOnClickListener(this);
			_giftImage.SetOnClickListener(this);
		}

		public void SetupViewHolder(BagCellItem giftCellItem)
		{
            var viewModel = giftCellItem?.BagItemViewModel;
			MobileShoppingBagItem mobileShoppingBagItem = viewModel?.BagItem;

			// Nothing is reset when the item is null, so a recycled holder then keeps its previous
			// texts, image and stored id.
			if (mobileShoppingBagItem is not null)
			{
				_itemId = mobileShoppingBagItem.ItemID;
                _itemNumber = mobileShoppingBagItem.ItemNumber;
                _itemImage = mobileShoppingBagItem.Image;
				_giftTitle.Text = mobileShoppingBagItem.Description ?? string.Empty;
				// The price is shown as the item's preformatted string, with no currency
				// formatting applied here. A null price shows as empty.
				_giftPrice.Text = mobileShoppingBagItem.PriceFormatted ?? string.Empty;
				_giftSize.Text = _translationProvider.Translate("Size") + ": " + (mobileShoppingBagItem.SizeDescription ?? string.Empty);
				_giftQty.Text = string.Format("{0}: {1}", _translationProvider.Translate("Qty"), mobileShoppingBagItem.Quantity);
				_freeGiftText.Text = _translationProvider.Translate("Free Gift");
				UpdateStockAvailabilityText(mobileShoppingBagItem);
				// ToUpper uses the current culture on the translated text, so the button is upper
				// case whatever casing the translation has.
				_giftRemoveButton.Text = _translationProvider.Translate("REMOVE").ToUpper();

                // The image load is tied to the current activity. A null image becomes an empty
                // string so Load receives no null.
                Bumptech.Glide.Glide.With(Platform.CurrentActivity)
                    .Load(_itemImage ?? string.Empty)
                    .Into(_giftImage);
            }
        }
        
        /// <summary>
        /// Stock statuses are compared ignoring case. "DELAYED" gets the delayed colour and
        /// "soldout" the out-of-stock colour, while null or any other value such as "instock" keeps
        /// the in-stock colour. The colour is applied before the item's stock message is copied in.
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
			// Only the remove button and the image have this listener, so the else branch handles
			// an image tap. Unlike the flower row, it stays on the current screen after
			// publishing.
			if (v.Id == _giftRemoveButton.Id)
			{
                // Execute starts the async command without waiting for it. A click before any bind
                // passes the default id 0.
                _giftRemoveCommand.Execute(_itemId);
			}
            else
            {
                ProductSelectedMessage productSelectedMessage = new ProductSelectedMessage(itemNumber:_itemNumber, sourceContext: SourceContextType.ShoppingBag, image:_itemImage);
                _messengerHub.PublishAsync(productSelectedMessage);
            }
		}
	}
}
