/*
 * Shows an e-voucher row in the shopping bag and lets the user remove it. The constructor finds
 * the row's views, styles the labels and translates the fixed remove text, then listens for
 * clicks. SetupViewHolder fills the views from the bound BagCellItem and stores the item id.
 * OnClick runs the remove command passed in by the owner with that stored id, so a click before
 * any bind would pass 0.
 */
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
	public class EvoucherItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		readonly ImageView _imageView;
		readonly TextView _titleLabel;
		readonly TextView _priceLabel;
		readonly TextView _sizeLabel;
		readonly TextView _qtyLabel;
		readonly TextView _itemCodeLabel;
		readonly TextView _stockMessage;
		readonly TextView _removeButton;
		readonly IAsyncRelayCommand<int> _evoucherRemoveCommand;
        readonly IAndroidLabelButtonStyleApplicator _labelButtonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelButtonStyleApplicator>();
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
		readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        readonly IItemCodeFormatProvider _itemCodeFormatProvider = Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();
        readonly IPriceFormatProvider _priceFormatProvider = Ioc.Default.GetRequiredService<IPriceFormatProvider>();
        int _itemId;
        string _itemNumber;
        string _itemImage;

        public EvoucherItemViewHolder(View itemView, IAsyncRelayCommand<int> removeEvoucherCommand) : base(itemView)
		{
            _evoucherRemoveCommand = removeEvoucherCommand;

            _imageView = itemView.FindViewById<ImageView>(Resource.Id.EvoucherItemImage);
            _titleLabel = itemView.FindViewById<TextView>(Resource.Id.EvoucherItemTitle);
            _priceLabel = itemView.FindViewById<TextView>(Resource.Id.EvoucherItemPrice);
            _qtyLabel = itemView.FindViewById<TextView>(Resource.Id.EvoucherItemQty);
            _itemCodeLabel = itemView.FindViewById<TextView>(Resource.Id.EvoucherItemCode);
            _stockMessage = itemView.FindViewById<TextView>(Resource.Id.EvoucherItemStock);
            _removeButton = itemView.FindViewById<TextView>(Resource.Id.EvoucherItemRemoveButton);

			_labelStyleApplicator.ApplyStyle(_titleLabel,"BagItemHeaderLabel");
			_labelStyleApplicator.ApplyStyle(_priceLabel,"BagItemPriceLabel");
			_labelStyleApplicator.ApplyStyle(_qtyLabel,"BagItemQuantityLabel");
			_labelStyleApplicator.ApplyStyle(_itemCodeLabel,"BagItemProductCodeLabel");
			_labelStyleApplicator.ApplyStyle(_stockMessage,"BagStockLabel");

            // The remove text never changes, so it is translated once here rather than on every
            // bind.
            _removeButton.Text = _translationProvider.Translate("Remove");
            _labelButtonStyleApplicator.ApplyStyle(_removeButton, "RoundBorderedButton");

            _removeButton.SetOnClickListener(this);
            _imageView.SetOnClickListener(this);
		}

		public void SetupViewHolder(BagCellItem evoucherCellItem)
		{
            var viewModel = evoucherCellItem?.BagItemViewModel;
			MobileShoppingBagItem mobileShoppingBagItem = viewModel?.BagItem;

			// A null cell, view model or bag item leaves all views and the stored id as the
			// previous binding set them.
			if (mobileShoppingBagItem is not null)
			{
                _itemId = mobileShoppingBagItem.ItemID;
                // Item number and publication code are joined before dashes are added. String
                // concatenation treats a null part as empty, so ItemNumber "12345" with no
                // publication code yields the dashed form of "12345" alone.
                _itemNumber = _itemCodeFormatProvider.AddDashesInItemCode(mobileShoppingBagItem.ItemNumber + mobileShoppingBagItem.PublicationCode);
                _itemImage = mobileShoppingBagItem.Image;
				_titleLabel.Text = mobileShoppingBagItem.Description ?? string.Empty;
                // The stored price is parsed and reformatted with two decimals before the currency
                // wraps it. For a numeric result, {0:N2} follows the current culture, so 1234.5
                // becomes "1,234.50" under English formatting. If the content config or currency
                // is null, the label text becomes null.
                _priceLabel.Text = _clientSession.ContentConfig?.Currency?.FormattedPrice(string.Format("{0:N2}", _priceFormatProvider.ParsePrice(mobileShoppingBagItem.Price)), false);
				_qtyLabel.Text = string.Format("{0}: {1}", _translationProvider.Translate("Qty"), mobileShoppingBagItem.Quantity);
                _itemCodeLabel.Text = _itemCodeFormatProvider.AddDashesInItemCode(mobileShoppingBagItem.ItemNumber + mobileShoppingBagItem.PublicationCode);
                // E-voucher rows always get the in-stock colour here. Their stock status is not
                // examined.
                _stockMessage.SetTextColor(_colorResources.InStockTextColor.ToAndroid());
				// The stock message is shown as the item supplies it, with no translation.
				_stockMessage.Text = mobileShoppingBagItem.StockMessage;

				Bumptech.Glide.Glide.With(Platform.CurrentActivity)
                .Load(_itemImage ?? string.Empty)
                .Into(_imageView);
            }
        }

		public void OnClick(View v)
		{
            // Only a remove-button click does anything. Execute starts the async command and the
            // click handler doesn't wait for it.
            if (v.Id == _removeButton.Id)
			{
                _evoucherRemoveCommand.Execute(_itemId);
			}
        }
    }
}
