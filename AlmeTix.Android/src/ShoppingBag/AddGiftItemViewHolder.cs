/*
 * Shows a bag row that offers a free gift, and lets the user add the gift to the bag or open it.
 * The constructor finds the row's text, button and image views once, styles them and registers
 * itself as their click listener. SetupViewHolder runs for each bound BagCellItem: it copies the
 * item's id, number and image into fields and fills the views. OnClick then works from those
 * stored values. The button runs the add-to-bag command supplied by the owner with the item id.
 * The image publishes a ProductSelectedMessage on the shared messenger hub.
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
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Messages;

namespace AlmeTix.Android.ShoppingBag
{
	public class AddGiftItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		TextView _addGiftText;
		TextView _addGiftSubText;
		TextView _addGiftButton;
		ImageView _addGiftImage;
        readonly IAsyncRelayCommand<int> _giftAddToBagCommand;
        /// <summary>
        /// These services are resolved from the default service locator while the instance is
        /// built, so GetRequiredService throws if one isn't registered.
        /// </summary>
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        /// <summary>
        /// These are cached from the last bound item so that OnClick can act without the cell. A
        /// later bind with a null item leaves them holding the previous values.
        /// </summary>
        int _itemId;
        string _itemNumber;
        string _itemImage;

        readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();

        public AddGiftItemViewHolder(View itemView, IAsyncRelayCommand<int> addGiftCommand) : base(itemView)
		{
            _giftAddToBagCommand = addGiftCommand;

            _addGiftText = itemView.FindViewById<TextView>(Resource.Id.AddGiftItemText);
            _addGiftSubText = itemView.FindViewById<TextView>(Resource.Id.AddGiftItemSubtext);
            _addGiftButton = itemView.FindViewById<TextView>(Resource.Id.AddGiftItemButton);
            _addGiftImage = itemView.FindViewById<ImageView>(Resource.Id.AddGiftItemImage);

			_labelStyleApplicator.ApplyStyle(_addGiftButton,"BagGiftBannerLabel");
			_labelStyleApplicator.ApplyStyle(_addGiftText,"BagGiftOfferTitleLabel");
			_labelStyleApplicator.ApplyStyle(_addGiftSubText,"BagGiftOfferSubtitleLabel");

			_addGiftButton.SetBackground(ContextCompat.GetDrawable(itemView.Context, Resource.Drawable.rounded_corner));
			_addGiftButton.SetOnClickListener(this);
			_addGiftImage.SetOnClickListener(this);
		}

		public void SetupViewHolder(BagCellItem bagCellItem)
		{
			var viewModel = bagCellItem?.BagItemViewModel;
			MobileShoppingBagItem mobileShoppingBagItem = viewModel?.BagItem;

			// With no bag item nothing is reset, so a recycled holder keeps the text, image and
			// ids of its previous binding.
			if (mobileShoppingBagItem is not null)
			{
				_itemId = mobileShoppingBagItem.ItemID;
                _itemNumber = mobileShoppingBagItem.ItemNumber;
                _itemImage = mobileShoppingBagItem.Image;
				_addGiftText.Text = _translationProvider.Translate("Your order qualifies for a FREE gift (subject to Terms & Conditions)…");
				_addGiftSubText.Text = mobileShoppingBagItem.Description ?? string.Empty;
				_addGiftButton.Text = _translationProvider.Translate("ADD TO BAG");

                // Glide ties the load to the current activity. A null image becomes an empty
                // string, so Load never receives null.
                Bumptech.Glide.Glide.With(Platform.CurrentActivity)
                    .Load(mobileShoppingBagItem.Image ?? string.Empty)
                    .Into(_addGiftImage);
			}
        }

        public void OnClick(View v)
		{
			// Only the button and the image have this listener, and clicks are told apart by view
			// id. Any click that isn't the button therefore came from the image.
			if (v.Id == _addGiftButton.Id)
			{        
                // Execute starts the async command without the click handler waiting for it. A
                // click before any bind passes the default id 0.
                _giftAddToBagCommand.Execute(_itemId);
			}
            else
            {
                ProductSelectedMessage productSelectedMessage = new ProductSelectedMessage(itemNumber:_itemNumber, sourceContext: SourceContextType.ShoppingBag, image:_itemImage);
                _messengerHub.PublishAsync(productSelectedMessage);                
            }
		}
	}
}
