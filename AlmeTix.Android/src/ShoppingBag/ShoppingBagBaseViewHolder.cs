/*
 * Binds one shopping bag entry to an Android row layout: it finds the row's views, fills them from
 * a ShoppingBagItemViewModel, and turns taps into calls on delegates that the owner supplies
 * through InitFunctions. The constructor wires the views and builds the size and quantity
 * AlertDialog builders once. Each InitViewHolder call stores the view model, refreshes texts,
 * price, stock label and image, and reloads the dialogs' choice lists into sizesArray and
 * quantitiesArray. The select buttons show those dialogs only when their arrays have entries, and
 * derived classes handle the OK buttons. Removal and updates disable the edit controls on the main
 * thread while the owner's delegate runs, and size and quantity interactions send shoppingbag
 * events to Firebase analytics.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Views;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Android.Widget.Button;
using View = Android.Views.View;

namespace AlmeTix.Android.ShoppingBag
{
    /// <summary>
    /// Subclasses pass the layout resource through the constructor and must implement the OK
    /// handlers of the size and quantity dialogs.
    /// </summary>
    public abstract class ShoppingBagBaseViewHolder : BaseTPViewHolder, IBagMethodDelegate
    {
        /// <summary>
        /// Owner callbacks set by InitFunctions, null until then. Remove and update invoke their
        /// delegates without a null check, so InitFunctions has to run before the user can remove
        /// an item or change its size or quantity. Navigation uses a null-conditional call instead.
        /// </summary>
        protected Func<ShoppingBagItemViewModel, Task> ViewHolderAction_RemoveFromBag;
        /// <summary>
        /// Receives the view model, the chosen quantity and the chosen option number. UpdateItem
        /// awaits it while the size and quantity buttons are disabled.
        /// </summary>
        protected Func<ShoppingBagItemViewModel, int?, string, Task> ViewHolderAction_UpdateItem;
        protected Action<ShoppingBagItemViewModel> ViewHolderAction_NavigateToProductPage;
        protected Action<int> ViewHolderAction_ItemEditClicked;
        protected Func<ShoppingBagItemViewModel, int?, Task> ViewHolderAction_SaveForLaterClicked;
        protected ITranslationProvider TranslationProvider { get; }
        protected IItemCodeFormatProvider ItemCodeFormatProvider { get; }
        protected IClientSession ClientSession { get; }
        /// <summary>
        /// The item stored by the latest InitViewHolder call. Every handler below reads it, so
        /// handlers act on whatever item was bound last.
        /// </summary>
        protected ShoppingBagItemViewModel ViewModel;

        /// <summary>
        /// Choice texts currently loaded into the dialog builders. A select button opens its dialog
        /// only when the matching array has entries.
        /// </summary>
        protected string[] quantitiesArray;
        protected string[] sizesArray;
        /// <summary>
        /// The builders are created once and reused. Each bind calls SetSingleChoiceItems on them
        /// again, and each tap calls Show, which creates a new dialog from the builder's current
        /// settings.
        /// </summary>
        protected AlertDialog.Builder sizeDialogBuilder;
        protected AlertDialog sizeDialog;
        protected AlertDialog.Builder qtyDialogBuilder;
        protected AlertDialog qtyDialog;
        /// <summary>
        /// Built in the constructor only on tablets; RemoveItem uses it under the same idiom check.
        /// </summary>
        protected AlertDialog.Builder removeConfirmation;
        protected AlertDialog removeDialog;
        protected Button selectSizeButton;
        protected Button selectQuantityButton;

        protected ImageView selectSizeButtonChevron;
        protected ImageView selectQuantityButtonChevron;
        protected ResizableImageView productImageView;
        protected TextView itemDescriptionTextView;
        protected TextView removeItemTextView;
        protected TextView editTextView;
        protected TextView itemPriceTextView;
        protected TextView itemCodeTextView;
        protected TextView selectedSizeTextView;
        protected TextView selectedQuantityTextView;
        protected TextView stockAvailabilityTextView;
        protected TextView saveForLaterBtnTextView;
        protected TextView quantityTextView;
        protected TextView sizeTextView;
        protected View separatorView;
        protected AndroidX.ConstraintLayout.Widget.ConstraintLayout editButtonsContainer;
        protected LinearLayout container;
        private readonly IFeatureService _featureService;
        private readonly IColorResources _colorResources;
        private readonly IAnalyticsService _analyticsProvider;
        private readonly IFirebaseStrings _firebaseStrings;
        private readonly IAppValueProvider _valueProvider;

        /// <summary>
        /// Dependencies are stored before InitView and the dialog setup because both call
        /// TranslationProvider. InitView is virtual and called from here, so an override runs
        /// before the derived constructor body has set its own fields.
        /// </summary>
        protected ShoppingBagBaseViewHolder(Context context,
            int layoutResource,
            ViewGroup parent,
            ITranslationProvider translationProvider,
            IClientSession clientSession,
            IItemCodeFormatProvider itemCodeFormatProvider,
            IColorResources colorResources,
            IAppValueProvider valueProvider,
            IFeatureService featureService,
            IAnalyticsService analyticsService,
            IFirebaseStrings firebaseStrings)
        :
            base(context, layoutResource, parent)

        {
            TranslationProvider = translationProvider;
            ClientSession = clientSession;
            ItemCodeFormatProvider = itemCodeFormatProvider;
            _colorResources = colorResources;
            _featureService = featureService;
            _analyticsProvider = analyticsService;
            _firebaseStrings = firebaseStrings;
            _valueProvider = valueProvider;

            InitView(ItemView);
            InitSizeDialog();
            InitQuantityDialog();

            // Phones remove without confirmation, so the confirmation builder is only needed on
            // tablets.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                InitRemoveConfirmationDialog();
            }
        }

        /// <summary>
        /// Replaces all five callbacks at once; passing null for one clears it.
        /// </summary>
        public void InitFunctions(Func<ShoppingBagItemViewModel, Task> viewHolderAction_removeFromBag,
            Func<ShoppingBagItemViewModel, int?, string, Task> viewHolderAction_updateItem,
            Action<ShoppingBagItemViewModel> viewHolderAction_navigateToProductPage,
            Action<int> viewHolderAction_itemEditClicked,
            Func<ShoppingBagItemViewModel, int?, Task> viewHolderAction_SaveForLaterClicked)
        {
            ViewHolderAction_RemoveFromBag = viewHolderAction_removeFromBag;
            ViewHolderAction_UpdateItem = viewHolderAction_updateItem;
            ViewHolderAction_NavigateToProductPage = viewHolderAction_navigateToProductPage;
            ViewHolderAction_ItemEditClicked = viewHolderAction_itemEditClicked;
            ViewHolderAction_SaveForLaterClicked = viewHolderAction_SaveForLaterClicked;
        }

        /// <summary>
        /// Looks up every control by resource id. The remove and save-for-later labels then replace
        /// their layout text with the translation of that text, used as the key.
        /// </summary>
        protected virtual void InitView(View itemView)
        {
            selectSizeButton = itemView.FindViewById<Button>(Resource.Id.SelectSizeButton);
            selectQuantityButton = itemView.FindViewById<Button>(Resource.Id.SelectQuantityButton);
            productImageView = itemView.FindViewById<ResizableImageView>(Resource.Id.ProductImageView);
            itemDescriptionTextView = itemView.FindViewById<TextView>(Resource.Id.ItemDescriptionTextView);
            removeItemTextView = itemView.FindViewById<TextView>(Resource.Id.RemoveItemTextView);
            editTextView = itemView.FindViewById<TextView>(Resource.Id.EditSizeTextView);
            itemPriceTextView = itemView.FindViewById<TextView>(Resource.Id.ItemPriceTextView);
            itemCodeTextView = itemView.FindViewById<TextView>(Resource.Id.ItemCodeTextView);
            stockAvailabilityTextView = itemView.FindViewById<TextView>(Resource.Id.StockAvailabilityTextView);
            saveForLaterBtnTextView = itemView.FindViewById<TextView>(Resource.Id.SaveForLaterTextView);
            selectedSizeTextView = itemView.FindViewById<TextView>(Resource.Id.SelectedSizeTextView);
            selectedQuantityTextView = itemView.FindViewById<TextView>(Resource.Id.SelectedQuantityTextView);
            quantityTextView = itemView.FindViewById<TextView>(Resource.Id.QuantityTextView);
            sizeTextView = itemView.FindViewById<TextView>(Resource.Id.SizeTextView);
            editButtonsContainer = itemView.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.EditButtonsContainer);
            separatorView = itemView.FindViewById<View>(Resource.Id.SeparatorView);
            container = itemView.FindViewById<LinearLayout>(Resource.Id.BagItemContainer);
            selectQuantityButtonChevron = itemView.FindViewById<ImageView>(Resource.Id.SelectQuantityButtonChevron);
            selectSizeButtonChevron = itemView.FindViewById<ImageView>(Resource.Id.SelectSizeButtonChevron);

            removeItemTextView.Text = TranslationProvider.Translate(removeItemTextView.Text);
            saveForLaterBtnTextView.Text = TranslationProvider.Translate(saveForLaterBtnTextView.Text);

            // Detaching first keeps handlers from being attached twice if InitView runs again on
            // the same views. Removing a handler that was never added does nothing.
            UnsubscribeEvents();
            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            selectSizeButton.Click  += SizeSelectButton_Click;
            selectQuantityButton.Click += QuantitySelectButton_Click;
            productImageView.Click += ProductImageView_Click;
            itemDescriptionTextView.Click += ItemDescriptionTextView_Click;
            removeItemTextView.Click += RemoveItem_Click;
        }

        private void UnsubscribeEvents()
        {
            selectSizeButton.Click -= SizeSelectButton_Click;
            selectQuantityButton.Click -= QuantitySelectButton_Click;
            productImageView.Click -= ProductImageView_Click;
            itemDescriptionTextView.Click -= ItemDescriptionTextView_Click;
            removeItemTextView.Click -= RemoveItem_Click;
        }

        /// <summary>
        /// The title and button labels come from string resources passed through the translation
        /// provider. The single-choice list is added later by UpdateSizeDialog.
        /// </summary>
        private void InitSizeDialog()
        {
            sizeDialogBuilder = new AlertDialog.Builder(ItemView.Context);

            var sizePrompt = ItemView.Context.GetString(Resource.String.SpinnerChooseSizePrompt);
            var okPrompt = ItemView.Context.GetString(Resource.String.OKPrompt);
            var cancelPrompt = ItemView.Context.GetString(Resource.String.CancelPrompt);

            sizeDialogBuilder.SetTitle(TranslationProvider.Translate(sizePrompt));
            sizeDialogBuilder.SetPositiveButton(TranslationProvider.Translate(okPrompt), SizeOKPrompt_Click);
            sizeDialogBuilder.SetNegativeButton(TranslationProvider.Translate(cancelPrompt), SizeCancelPrompt_Click);
        }

        /// <summary>
        /// Same shape as the size dialog; UpdateQuantityDialog fills in the list on each bind.
        /// </summary>
        private void InitQuantityDialog()
        {
            var qtyPrompt = ItemView.Context.GetString(Resource.String.SpinnerQtyPrompt);
            var okPrompt = ItemView.Context.GetString(Resource.String.OKPrompt);
            var cancelPrompt = ItemView.Context.GetString(Resource.String.CancelPrompt);

            qtyDialogBuilder = new AlertDialog.Builder(ItemView.Context);
            qtyDialogBuilder.SetTitle(TranslationProvider.Translate(qtyPrompt));
            qtyDialogBuilder.SetPositiveButton(TranslationProvider.Translate(okPrompt), QuantityOKPrompt_Click);
            qtyDialogBuilder.SetNegativeButton(TranslationProvider.Translate(cancelPrompt), QuantityCancelPrompt_Click);
        }

        /// <summary>
        /// Yes continues through RemoveConfirmation_OkClick, and No does nothing.
        /// </summary>
        private void InitRemoveConfirmationDialog()
        {
            removeConfirmation = new AlertDialog.Builder(ItemView.Context);
            removeConfirmation.SetTitle("Are you sure?");
            removeConfirmation.SetMessage("Are you sure you wish to remove this item?");
            removeConfirmation.SetPositiveButton("Yes", RemoveConfirmation_OkClick);
            removeConfirmation.SetNegativeButton("No", RemoveConfirmation_CancelClick);
        }

        /// <summary>
        /// Runs on every bind. Controls disabled by an earlier removal or update are turned back on
        /// first, so a holder that is bound again does not stay locked.
        /// </summary>
        public virtual void InitViewHolder(ShoppingBagItemViewModel viewModel)
        {
            ViewModel = viewModel;

            selectSizeButton.Enabled = true;
            selectQuantityButton.Enabled = true;
            removeItemTextView.Enabled = true;

            // The item code is shown with dashes added by ItemCodeFormatProvider, while the
            // accessibility text uses the raw number.
            itemCodeTextView.Text = ItemCodeFormatProvider.AddDashesInItemCode(ViewModel?.BagItem?.ItemNumber);
            itemCodeTextView.ContentDescription = string.Format(TranslationProvider.Translate("Item Number {0}"), ViewModel?.BagItem?.ItemNumber);
            // AlternativeDescription wins when it is non-empty; otherwise Description is used. The
            // row's content description reuses the result.
            itemDescriptionTextView.Text = !string.IsNullOrEmpty(ViewModel?.BagItem?.AlternativeDescription) ?
                ViewModel?.BagItem?.AlternativeDescription
                : ViewModel?.BagItem?.Description;
            ItemView.ContentDescription = itemDescriptionTextView.Text;
            // The size text falls back in order: the name of the option whose OptionNumber matches
            // SelectedOptionNumber, then BagItem.SizeDescription, then empty. For example, before
            // the options are loaded, SizeDescription is shown.
            selectSizeButton.Text = ViewModel?.AvailableOptions?.FirstOrDefault(x => x.OptionNumber == ViewModel?.SelectedOptionNumber)?.Name
                ?? ViewModel?.BagItem?.SizeDescription
                ?? "";
            // With no view model the null-conditional chain yields null, so the text becomes
            // empty.
            selectQuantityButton.Text = ViewModel?.SelectedQuantity.ToString() ?? "";

            // The dialog lists, price, stock label and image are rebuilt on every bind because the
            // builders and views are reused across binds.
            UpdateSizeDialog();
            UpdateQuantityDialog();
            UpdateItemPriceText();
            UpdateStockAvailabilityText();
            UpdateImageView();

            // Options missing at bind time are loaded on a thread-pool task, after which the size
            // list is rebuilt. Until then sizesArray is empty and taps on the size button open
            // nothing.
            if (ViewModel?.AvailableOptions == null)
            {
                Task.Run(async () => {
                    await ViewModel?.LoadAvailableOptions();
                    UpdateSizeDialog();
                });
            }
            // SaveForLaterButton reads the premium indicator from the stored ViewModel and
            // CanSaveForLater from this argument.
            SaveForLaterButton(viewModel);
        }

        /// <summary>
        /// Shows the label only when the SavedForLater feature is active, the item's
        /// PremiumSiteIndicator is not "LE" or premium products are enabled as normal, and
        /// CanSaveForLater is true. A null CanSaveForLater counts as false, and every other path
        /// hides the label.
        /// </summary>
        protected void SaveForLaterButton(ShoppingBagItemViewModel viewModel)
        {
            if (_featureService.IsFeatureActive("SavedForLater"))
            {
                if (ViewModel?.BagItem?.PremiumSiteIndicator != "LE" || _valueProvider.EnablePremiumProductsAsNormal)
                {
                    if (viewModel?.BagItem?.CanSaveForLater == true)
                    {
                        saveForLaterBtnTextView.Visibility = ViewStates.Visible;
                        // Registers the holder object, cast to View.IOnClickListener, as the
                        // label's click listener.
                        saveForLaterBtnTextView.SetOnClickListener(this as View.IOnClickListener);
                        return;
                    }
                }
            }
            saveForLaterBtnTextView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Rebuilds the size choices from AvailableOptions. Each entry is the option name, plus a
        /// space and the stock text when the stock status is soldout in any letter case. For
        /// example, name M, status SoldOut and text Sold out give "M Sold out". FindIndex gives -1
        /// when no option matches SelectedOptionNumber, which leaves nothing checked.
        /// </summary>
        protected void UpdateSizeDialog()
        {
            if (ViewModel?.AvailableOptions != null && ViewModel.AvailableOptions.Count > 0)
            {
                var selectedIndex = ViewModel.AvailableOptions.FindIndex(x => x.OptionNumber == ViewModel.SelectedOptionNumber);
                sizesArray = ViewModel.AvailableOptions.Select(x => x.Name + (x.Stock?.Status?.ToLower() == "soldout" ? " " + x.Stock?.Text : string.Empty)).ToArray();
                // Each tap on a choice logs an analytics event with the name of the checked
                // option. A missing dialog or list falls back to position 0, and an out-of-range
                // position gives a null name. Applying the choice is left to SizeOKPrompt_Click.
                sizeDialogBuilder?.SetSingleChoiceItems(sizesArray, selectedIndex, (s, e) => {
                    var firebaseEvent = new Dictionary<object, object>();
                    firebaseEvent.Add("item_size_edit", ViewModel.AvailableOptions?.ElementAtOrDefault((s as AlertDialog)?.ListView?.CheckedItemPosition ?? 0)?.Name);
                    firebaseEvent.Add("item_SKU", ViewModel?.BagItem?.ItemNumber ?? "");
                    firebaseEvent.Add(_firebaseStrings.ItemName, ViewModel?.BagItem?.Description ?? "");
                    _analyticsProvider.SendEventToFirebase("shoppingbag", firebaseEvent);
                });
            }
            else
            {
                // With no options the list is empty and nothing is checked, so
                // SizeSelectButton_Click will not open the dialog.
                sizesArray = Array.Empty<string>();
                sizeDialogBuilder?.SetSingleChoiceItems(sizesArray, -1, (s, e) => { });
            }
        }

        /// <summary>
        /// Array.IndexOf gives -1 when SelectedQuantity is not among AvailableQuantities, so no
        /// entry is pre-checked. The choices are the quantities as strings.
        /// </summary>
        protected void UpdateQuantityDialog()
        {
            var quantityIndex = Array.IndexOf(ViewModel.AvailableQuantities, ViewModel.SelectedQuantity);
            quantitiesArray = ViewModel.AvailableQuantities.Select(x => x.ToString()).ToArray();
            qtyDialogBuilder.SetSingleChoiceItems(quantitiesArray, quantityIndex, (s, e) => { });
        }

        /// <summary>
        /// Shows the line total: the price is parsed with en-GB rules and multiplied by Quantity.
        /// Whole totals print without decimals and others with two. For example, "12.50" times 2 is
        /// 25, printed "25", and "3.99" times 3 prints "11.97". An unparsable price string is
        /// formatted as it is, without multiplying. Nothing changes when BagItem is null.
        /// </summary>
        protected void UpdateItemPriceText()
        {
            if (ViewModel?.BagItem is { } mobileBagItem)
            {
                if (!double.TryParse(mobileBagItem.Price, NumberStyles.Any, GBCulture, out var price))
                {
                    itemPriceTextView.Text = ClientSession.ContentConfig?.Currency?.FormattedPrice(mobileBagItem.Price, false);
                    return;
                }

                price *= mobileBagItem.Quantity;

                itemPriceTextView.Text = ClientSession.ContentConfig?.Currency?.FormattedPrice((price).ToString(price % 1 == 0 ? "F0" : "F2", GBCulture), false);
            }
        }

        /// <summary>
        /// The label color defaults to the success color. Delayed and Soldout, matched ignoring
        /// case, switch to the delayed and error colors. The text comes from
        /// StockMessageConsideringCollectInStore.
        /// </summary>
        private void UpdateStockAvailabilityText()
        {
            Color labelColor = _colorResources.SuccessLightColor;
            if (string.Equals(ViewModel.BagItem.StockStatus, "Delayed", StringComparison.OrdinalIgnoreCase))
            {
                labelColor = _colorResources.DelayedTextColor;
            }
            else if (string.Equals(ViewModel.BagItem.StockStatus, "Soldout", StringComparison.OrdinalIgnoreCase))
            {
                labelColor = _colorResources.ErrorLightColor;
            }

            stockAvailabilityTextView.SetTextColor(labelColor.ToAndroid());
            stockAvailabilityTextView.Text = ViewModel.BagItem.StockMessageConsideringCollectInStore();
        }

        private void UpdateImageView()
        {
            // Clearing the bitmap first keeps the previous item's picture from showing in a reused
            // row while the new one loads.
            productImageView.SetImageBitmap(null);

            var imageUrl = UrlHelper.GetBagItemImageUrl(_valueProvider, ViewModel.BagItem);
            productImageView.ContentDescription = !string.IsNullOrEmpty(ViewModel?.BagItem?.AlternativeDescription) ?
                ViewModel?.BagItem?.AlternativeDescription
                : ViewModel?.BagItem?.Description;

            // No load starts without a URL or when the current activity is destroyed, because
            // Glide refuses loads for a destroyed activity. SkipMemoryCache bypasses Glide's
            // memory cache for these images.
            if (!string.IsNullOrEmpty(imageUrl) && !Xamarin.Essentials.Platform.CurrentActivity.IsDestroyed)
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imageUrl).SkipMemoryCache(true).Into(productImageView);
            }
        }

        /// <summary>
        /// Subclasses apply the chosen size when OK is pressed.
        /// </summary>
        protected abstract void SizeOKPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs);

        private void SizeCancelPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            (sender as AlertDialog)?.Dismiss();
        }

        /// <summary>
        /// Subclasses apply the chosen quantity when OK is pressed.
        /// </summary>
        protected abstract void QuantityOKPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs);

        private void QuantityCancelPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            (sender as AlertDialog)?.Dismiss();
        }

        /// <summary>
        /// Tablets ask for confirmation first; phones go straight to removal.
        /// </summary>
        protected void RemoveItem_Click(object sender, EventArgs e)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                removeDialog = removeConfirmation.Show();
            }
            else
            {
                RemoveConfirmation_DisableControls();
            }
        }

        /// <summary>
        /// Choosing No leaves the item and its controls as they are, and the dialog closes on its
        /// own.
        /// </summary>
        private void RemoveConfirmation_CancelClick(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            //NOP
        }

        /// <summary>
        /// Confirming continues into the same removal path that phones take directly.
        /// </summary>
        protected virtual void RemoveConfirmation_OkClick(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            RemoveConfirmation_DisableControls();
        }

        /// <summary>
        /// Disables the size, quantity and remove controls on the main thread so no further edits
        /// start during removal, then calls the owner's remove delegate. The controls stay disabled
        /// until the next InitViewHolder call.
        /// </summary>
        private void RemoveConfirmation_DisableControls()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                selectSizeButton.Enabled = false;
                selectQuantityButton.Enabled = false;
                removeItemTextView.Enabled = false;

                selectSizeButton.Invalidate();
                selectQuantityButton.Invalidate();
                removeItemTextView.Invalidate();
            });

            ViewHolderAction_RemoveFromBag(ViewModel);
        }

        /// <summary>
        /// Image and description taps both open the product page through LaunchProductPage.
        /// </summary>
        protected virtual void ProductImageView_Click(object sender, EventArgs e)
        {
            LaunchProductPage();
        }

        protected virtual void ItemDescriptionTextView_Click(object sender, EventArgs e)
        {
            LaunchProductPage();
        }

        protected void LaunchProductPage()
        {
            // Null-conditional, so taps before InitFunctions has set the delegate do nothing.
            ViewHolderAction_NavigateToProductPage?.Invoke(ViewModel);
        }

        /// <summary>
        /// The open event is logged even when there are no quantities and no dialog appears. The
        /// size button behaves differently and logs only when its dialog opens.
        /// </summary>
        protected void QuantitySelectButton_Click(object sender, EventArgs e)
        {
            if (quantitiesArray?.Length > 0)
            {
                qtyDialog = qtyDialogBuilder.Show();
            }

            var firebaseEvent = new Dictionary<object, object>();
            firebaseEvent.Add("item_quantity", "Open");
            firebaseEvent.Add("item_SKU", ViewModel?.BagItem?.ItemNumber ?? "");
            firebaseEvent.Add("item_name", ViewModel?.BagItem?.Description ?? "");
            _analyticsProvider.SendEventToFirebase("shoppingbag", firebaseEvent);
        }

        /// <summary>
        /// Both the dialog and the open event require loaded sizes.
        /// </summary>
        protected void SizeSelectButton_Click(object sender, EventArgs e)
        {
            if (sizesArray?.Length > 0)
            {                
                sizeDialog = sizeDialogBuilder.Show();

                var firebaseEvent = new Dictionary<object, object>();
                firebaseEvent.Add("item_size", "Open");
                firebaseEvent.Add("item_SKU", ViewModel?.BagItem?.ItemNumber ?? "");
                firebaseEvent.Add("item_name", ViewModel?.BagItem?.Description ?? "");
                _analyticsProvider.SendEventToFirebase("shoppingbag", firebaseEvent);
            }
        }

        /// <summary>
        /// Walks down the ContextWrapper chain from the row's context until it reaches an Activity.
        /// Activity is itself a ContextWrapper, so the check sits inside the loop. Returns null
        /// when the chain ends at a context that is neither.
        /// </summary>
        protected Activity GetActivity()
        {
            Context context = ItemView.Context;
            while (context is ContextWrapper wrapper)
            {
                if (context is Activity activity)
                    return activity;

                context = wrapper.BaseContext;
            }

            return null;
        }

        /// <summary>
        /// Locks the size and quantity buttons on the main thread, awaits the owner's update
        /// delegate, then unlocks them. An exception from the delegate propagates out of the await
        /// and skips the unlock.
        /// </summary>
        protected async Task UpdateItem(int? selectedQuantity, string selectedOptionNumber)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                selectSizeButton.Enabled = false;
                selectQuantityButton.Enabled = false;
            });

            Task task = ViewHolderAction_UpdateItem(ViewModel, selectedQuantity, selectedOptionNumber);

            await task;

            if (task.IsCompleted)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    selectSizeButton.Enabled = true;
                    selectQuantityButton.Enabled = true;
                });
            }
        }

        /// <summary>
        /// A fixed en-GB culture for parsing and formatting prices, so a dot is used as the decimal
        /// separator whatever the device locale.
        /// </summary>
        protected static CultureInfo GBCulture = new CultureInfo("en-GB");
    }
}
