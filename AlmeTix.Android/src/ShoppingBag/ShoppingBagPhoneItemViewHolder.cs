/*
 * Binds one shopping-bag line item to its row view on a phone and switches that row between view,
 * edit and collect-in-store modes. InitViewHolder fills the size, quantity and sale labels, then
 * chooses a mode from the bag item. It also builds the personalisation rows and the spoken
 * description. The size and quantity dialogs write their picks into the view model, and Done sends
 * them through UpdateItem before leaving edit mode. ViewModel.Editing holds the edit state, so a
 * row bound again comes back in the mode it was left in. Edit clicks and save-for-later clicks are
 * passed to the owner through the base class's action delegates and LayoutPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms.Platform.Android;
using Android.Views;
using AlmeTix.Android.Providers;
using IFeatureService = AlmeTix.Shared.Services.Interfaces.IFeatureService;

namespace AlmeTix.Android.ShoppingBag
{
    /// <summary>
    /// View Holder for the handset
    /// </summary>
    public class ShoppingBagPhoneItemViewHolder : ShoppingBagBaseViewHolder, global::Android.Views.View.IOnClickListener
    {
        private bool _inEditMode;
        /// <summary>
        /// These four services are taken from the container in field initialisers rather than from
        /// the constructor arguments. They are set before any constructor body runs.
        /// </summary>
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private LinearLayout itemDescriptionLayout;
        private TextView doneEditingTextView;
        private TextView salePriceIndicatorTextView;
        private LinearLayout personalisedItemCustomFields;
        /// <summary>
        /// Elapsed-realtime timestamp, in milliseconds, of the last accepted save-for-later click.
        /// OnClick uses it to drop repeat taps.
        /// </summary>
        private long lastClickTime;
        private readonly IAnalyticsService _analyticsProvider;
        private readonly IAndroidLabelButtonStyleApplicator _androidLabelButtonStyleApplicator;
        private readonly ITypefaceProvider _typefaceProvider;
        private readonly IAppValueProvider _valueProvider;

        /// <summary>
        /// Hides the base class's static LayoutResource, so code that reads it through this type
        /// gets the phone item layout.
        /// </summary>
        public new static int LayoutResource => Resource.Layout.shopping_bag_phone_item;

        public ShoppingBagPhoneItemViewHolder(Context context, int layoutResource, ViewGroup parent,
            ITranslationProvider translationProvider, IClientSession clientSession, IItemCodeFormatProvider itemCodeFormatProvider,
            IColorResources colorResources, IAndroidLabelButtonStyleApplicator androidLabelButtonStyleApplicator, IAnalyticsService analyticsProvider, ITypefaceProvider typefaceProvider, IAppValueProvider valueProvider,
            IFeatureService featureService, IFirebaseStrings firebaseStrings) : base(context, layoutResource, parent, translationProvider, clientSession, itemCodeFormatProvider, colorResources, valueProvider, featureService, analyticsProvider, firebaseStrings)
        {
            _androidLabelButtonStyleApplicator = androidLabelButtonStyleApplicator;
            _analyticsProvider = analyticsProvider;
            _typefaceProvider = typefaceProvider;
            _valueProvider = valueProvider;
            // ApplyStyles reads the view fields that InitView assigns, so those views must already
            // be found when the constructor body runs.
            ApplyStyles();
        }

        public override void InitViewHolder(ShoppingBagItemViewModel viewModel)
        {
            // Returns before base.InitViewHolder when there is no bag item. In that case no label
            // or mode on this row is touched.
            var bagItem = viewModel?.BagItem;
            if (bagItem == null)
            {
                return;
            }
            
            base.InitViewHolder(viewModel);
            selectedSizeTextView.Text = bagItem.SizeDescription;
            selectedQuantityTextView.Text = bagItem.Quantity.ToString();
            // The label text and style depend on whether the item is a branded markdown. Whether
            // the label is shown at all depends only on bagItem.IsDiscount, set below.
            if (viewModel.IsBrandedMarkdownItem)
            {
                salePriceIndicatorTextView.Text = "Offer";
                _labelStyleApplicator.ApplyStyle(salePriceIndicatorTextView, "BagBrandedMarkdownLabel");
            }
            else
            {
                salePriceIndicatorTextView.Text = TranslationProvider.Translate("Sale Price");
                _labelStyleApplicator.ApplyStyle(salePriceIndicatorTextView, "BagSaleOfferLabel");
            }
            salePriceIndicatorTextView.Visibility = bagItem.IsDiscount ? ViewStates.Visible : ViewStates.Gone;

            // Only a true IsCistItem selects collect-in-store mode. Any other item restores the
            // edit state stored on the view model, so a row that was being edited when scrolled
            // away comes back in edit mode.
            if (viewModel.BagItem.IsCistItem == true)
            {
                SetCollectInStoreMode();
            }
            else
            {
                SetEditMode(ViewModel.Editing);
            }

            // Accessibility runs last because it reads the description, price, size, quantity and
            // stock texts set by the steps above.
            SetupPersonalisation();
            SetupAccessibility(ViewModel.Editing);
        }

        /// <summary>
        /// Closes any open picker or remove dialog and leaves edit mode without calling UpdateItem,
        /// so selections not yet confirmed with Done are not sent.
        /// </summary>
        public void TurnOffEditMode()
        {
            // Any exception from dismissing a dialog is swallowed, so SetEditMode(false) is still
            // reached.
            try
            {
                sizeDialog?.Dismiss();
                qtyDialog?.Dismiss();
                removeDialog?.Dismiss();
            }
            catch
            {
                // ignored
            }

            SetEditMode(false);
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            itemDescriptionLayout = itemView.FindViewById<LinearLayout>(Resource.Id.ItemDescriptionLayout);
            doneEditingTextView = itemView.FindViewById<TextView>(Resource.Id.DoneEditingTextView);
            salePriceIndicatorTextView = itemView.FindViewById<TextView>(Resource.Id.SalePriceIndicatorTextView);
            personalisedItemCustomFields = itemView.FindViewById<LinearLayout>(Resource.Id.personalisedItemCustomFields);

            // The edit and done buttons are wired here once per inflated view, not on each bind.
            editTextView.Click += EditTextView_OnClick;
            doneEditingTextView.Click += DoneEditing_OnClick;

            editTextView.Text = TranslationProvider.Translate("Edit");
            salePriceIndicatorTextView.Text = TranslationProvider.Translate("Sale Price");
            sizeTextView.Text = $"{TranslationProvider.Translate("Size")}: ";
            
            quantityTextView.Text =  $"{ TranslationProvider.Translate("Qty")}: ";
            quantityTextView.ContentDescription = TranslationProvider.Translate("Quantity");
            doneEditingTextView.Text = TranslationProvider.Translate("Done");
            SaveForLaterButton();
            // ViewModel may not be set yet at this point, which is why SetEditMode checks it for
            // null.
            SetEditMode(false);
        }

        protected override void SizeOKPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            var dialog = sender as AlertDialog;
            if (dialog == null)
            {
                return;
            }

            // CheckedItemPosition is -1 when nothing is checked in the list, so the choice is
            // ignored. If AvailableOptions is null, the comparison below is false and nothing
            // changes. Example: with three options, a checked index of 2 passes and option 2's
            // number and name are applied.
            if (dialog.ListView.CheckedItemPosition > -1)
            {
                var selected = dialog.ListView.CheckedItemPosition;
                if (selected < ViewModel.AvailableOptions?.Count)
                {
                    // The view model's option number is set before the dialog is refreshed. The
                    // picker button and the read-only size label then both show the new name, so
                    // they agree in either mode.
                    ViewModel.SelectedOptionNumber = ViewModel.AvailableOptions[dialog.ListView.CheckedItemPosition].OptionNumber;
                    UpdateSizeDialog();
                    selectSizeButton.Text = ViewModel.AvailableOptions[dialog.ListView.CheckedItemPosition].Name;
                    selectedSizeTextView.Text = ViewModel.AvailableOptions[dialog.ListView.CheckedItemPosition].Name;
                }
            }
        }

        protected override void QuantityOKPrompt_Click(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            var dialog = sender as AlertDialog;
            if (dialog == null)
            {
                return;
            }

            if (dialog.ListView.CheckedItemPosition > -1)
            {
                var selected = dialog.ListView.CheckedItemPosition;
                // Same guard as for sizes: a null AvailableQuantities makes the comparison false,
                // and an index past the end is ignored.
                if (selected < ViewModel.AvailableQuantities?.Count())
                {
                    ViewModel.SelectedQuantity = ViewModel.AvailableQuantities[dialog.ListView.CheckedItemPosition];
                    UpdateQuantityDialog();
                    selectQuantityButton.Text = ViewModel.SelectedQuantity.ToString();
                    selectedQuantityTextView.Text = ViewModel.SelectedQuantity.ToString();
                }
            }
        }

        /// <summary>
        /// After the base handling of the image tap, the hosting activity's back action is run when
        /// an activity is found.
        /// </summary>
        protected override void ProductImageView_Click(object sender, EventArgs e)
        {
            base.ProductImageView_Click(sender, e);
         
            GetActivity()?.OnBackPressed();
        }

        protected override void ItemDescriptionTextView_Click(object sender, EventArgs e)
        {
            base.ItemDescriptionTextView_Click(sender ,e);

            GetActivity()?.OnBackPressed();
        }

        /// <summary>
        /// Looks like view mode, but the edit button is relabelled Remove and the save-for-later
        /// and edit buttons area are hidden. EditTextView_OnClick sends these items straight to
        /// RemoveItem_Click. Neither ViewModel.Editing nor _inEditMode is changed here.
        /// </summary>
        private void SetCollectInStoreMode()
        {
            quantityTextView.Text = $"{TranslationProvider.Translate("Qty")}: ";
            selectSizeButton.Visibility = ViewStates.Gone;
            selectQuantityButton.Visibility = ViewStates.Gone;
            selectSizeButtonChevron.Visibility = ViewStates.Gone;
            selectQuantityButtonChevron.Visibility = ViewStates.Gone;
            removeItemTextView.Visibility = ViewStates.Gone;
            doneEditingTextView.Visibility = ViewStates.Gone;
            editTextView.Visibility = ViewStates.Visible;
            editTextView.Text = TranslationProvider.Translate("Remove");
            selectedSizeTextView.Visibility = ViewStates.Visible;
            selectedQuantityTextView.Visibility = ViewStates.Visible;
            stockAvailabilityTextView.Visibility = ViewStates.Visible;
            saveForLaterBtnTextView.Visibility = ViewStates.Invisible;
            editButtonsContainer.Visibility = ViewStates.Gone;
        }

        private void SetEditMode(bool editMode)
        {
            // Writing the mode to the view model lets InitViewHolder restore it when the holder is
            // rebound.
            if (ViewModel != null)
            {
                ViewModel.Editing = editMode;
            }

            if (editMode)
            {
                quantityTextView.Text = $"{TranslationProvider.Translate("Quantity")}: ";
                selectSizeButton.Visibility = ViewStates.Visible;
                selectQuantityButton.Visibility = ViewStates.Visible;
                selectSizeButtonChevron.Visibility = ViewStates.Visible;
                selectQuantityButtonChevron.Visibility = ViewStates.Visible;
                removeItemTextView.Visibility = ViewStates.Visible;
                doneEditingTextView.Visibility = ViewStates.Visible;
                editTextView.Visibility = ViewStates.Gone;
                selectedSizeTextView.Visibility = ViewStates.Gone;
                selectedQuantityTextView.Visibility = ViewStates.Gone;
                stockAvailabilityTextView.Visibility = ViewStates.Gone;
                saveForLaterBtnTextView.Visibility = ViewStates.Invisible;
                editButtonsContainer.Visibility = ViewStates.Visible;
                removeItemTextView.Enabled = true;

                // Save for later is shown only when all three hold: the feature is active, the
                // item is not an "LE" premium-site item (unless premium products are treated as
                // normal), and CanSaveForLater is true.
                if (_featureService.IsFeatureActive("SavedForLater"))
                {
                    if (ViewModel?.BagItem?.PremiumSiteIndicator != "LE" || _valueProvider.EnablePremiumProductsAsNormal)
                    {
                        if (ViewModel?.BagItem?.CanSaveForLater == true)
                        {
                            saveForLaterBtnTextView.Visibility = ViewStates.Visible;
                        }
                    }
                }

                // For "LE" premium-site items, unless premium products are treated as normal, both
                // pickers are disabled.
                if (ViewModel.BagItem.PremiumSiteIndicator == "LE" && !_valueProvider.EnablePremiumProductsAsNormal)
                {
                    selectSizeButton.Enabled = false;
                    selectQuantityButton.Enabled = false;
                }
                else
                {
                    selectSizeButton.Enabled = true;
                    selectQuantityButton.Enabled = true;
                }

                // The quantity button's final enabled state comes from CanEditQuantity and
                // replaces the value set just above. Only the size button keeps the premium-site
                // rule.
                selectQuantityButton.Enabled = ViewModel.BagItem.CanEditQuantity();
            }
            else
            {
                // Leaving edit mode restores the short "Qty" caption and the "Edit" label that
                // collect-in-store mode may have changed to "Remove".
                quantityTextView.Text = $"{TranslationProvider.Translate("Qty")}: ";
                selectSizeButton.Visibility = ViewStates.Gone;
                selectQuantityButton.Visibility = ViewStates.Gone;
                selectSizeButtonChevron.Visibility = ViewStates.Gone;
                selectQuantityButtonChevron.Visibility = ViewStates.Gone;
                removeItemTextView.Visibility = ViewStates.Gone;
                doneEditingTextView.Visibility = ViewStates.Gone;
                editTextView.Visibility = ViewStates.Visible;
                editTextView.Text = TranslationProvider.Translate("Edit");
                selectedSizeTextView.Visibility = ViewStates.Visible;
                selectedQuantityTextView.Visibility = ViewStates.Visible;
                stockAvailabilityTextView.Visibility = ViewStates.Visible;
                saveForLaterBtnTextView.Visibility = ViewStates.Invisible;
                editButtonsContainer.Visibility = ViewStates.Gone;
            }

            _inEditMode = editMode;
        }

        private async void DoneEditing_OnClick(object sender, EventArgs e)
        {
            // Edit mode is left only after UpdateItem completes inside FinishEditing.
            await FinishEditing();
        }

        private void EditTextView_OnClick(object sender, EventArgs e)
        {
            // For collect-in-store items the edit button acts as Remove, so the edit flow below is
            // skipped.
            if (ViewModel.BagItem?.IsCistItem ?? false)
            {
                RemoveItem_Click(sender, e);
                return;
            }
            // Options load on a worker task that is not awaited. The row enters edit mode at once,
            // and the size dialog is refreshed when loading finishes.
            Task.Run(async () =>
            {
                await ViewModel.LoadAvailableOptions();
                UpdateSizeDialog();
            });
            
            // The owner is told which row entered edit mode before this row switches its own
            // controls.
            ViewHolderAction_ItemEditClicked?.Invoke(LayoutPosition);
            SetEditMode(true);
        }
        
        void View.IOnClickListener.OnClick(View view)
        {
            // Only clicks on the save-for-later button are handled; clicks on other views are
            // ignored. Example: an accepted click at 5000 ms stores 5000. A tap at 5600 ms is
            // dropped (600 < 1000) and does not move the stamp. A tap at 6100 ms is accepted (1100
            // ≥ 1000).
            if (view.Id == saveForLaterBtnTextView.Id)
            {
                if (SystemClock.ElapsedRealtime() - lastClickTime < 1000)
                {
                    return;
                }
                lastClickTime = SystemClock.ElapsedRealtime();
                ViewHolderAction_SaveForLaterClicked?.Invoke(ViewModel, LayoutPosition);
            }
        }

        private void ApplyStyles()
        {
            // Bordered button styles go to the edit, remove and save-for-later text views. The
            // done text view gets its own bag style.
            _androidLabelButtonStyleApplicator.ApplyStyle(doneEditingTextView, "BagDoneButton");
            _androidLabelButtonStyleApplicator.ApplyStyle(editTextView, "RoundBorderedButton");
            _androidLabelButtonStyleApplicator.ApplyStyle(removeItemTextView, "RoundBorderedButton");
            _androidLabelButtonStyleApplicator.ApplyStyle(saveForLaterBtnTextView, "RoundBorderedButton");
            
            _labelStyleApplicator.ApplyStyle(stockAvailabilityTextView, "BagStockLabel");
            
            separatorView.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            container.SetBackgroundColor(_colorResources.BackgroundDefaultColor.ToAndroid());
            _labelStyleApplicator.ApplyStyle(itemPriceTextView, "BagItemPriceLabel");
            _labelStyleApplicator.ApplyStyle(itemCodeTextView, "BagItemProductCodeLabel");
            // Starts with the branded markdown style. InitViewHolder restyles this label per item.
            _labelStyleApplicator.ApplyStyle(salePriceIndicatorTextView, "BagBrandedMarkdownLabel");
            _labelStyleApplicator.ApplyStyle(itemDescriptionTextView, "BagItemHeaderLabel");
            _labelStyleApplicator.ApplyStyle(sizeTextView, "BagItemSizeLabel");
            _labelStyleApplicator.ApplyStyle(selectedSizeTextView, "BagItemSizeLabel");
            _labelStyleApplicator.ApplyStyle(quantityTextView, "BagItemQuantityLabel");
            _labelStyleApplicator.ApplyStyle(selectedQuantityTextView, "BagItemQuantityLabel");
            
            _buttonStyleApplicator.ApplyStyle(selectQuantityButton, "BagItemQuantityPickerButton");
            _buttonStyleApplicator.ApplyStyle(selectSizeButton, "BagItemSizePickerButton");
        }

        /// <summary>
        /// Sets the first visibility of save for later from InitView, where ViewModel may still be
        /// null. A null ViewModel makes the indicator check pass but fails the Editing check, so
        /// the button is invisible. "Invisible" keeps the button's space in the layout, unlike
        /// "Gone".
        /// </summary>
        private void SaveForLaterButton()
        {
            if (_featureService.IsFeatureActive("SavedForLater"))
            {
                if (ViewModel?.BagItem?.PremiumSiteIndicator != "LE" || _valueProvider.EnablePremiumProductsAsNormal)
                {
                    if (ViewModel != null && ViewModel.Editing)
                    {
                        saveForLaterBtnTextView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        saveForLaterBtnTextView.Visibility = ViewStates.Invisible;
                    }
                    return;
                }
            }
            
            saveForLaterBtnTextView.Visibility = ViewStates.Invisible;
        }

        private void SetupAccessibility(bool isEditing)
        {
            // Builds one spoken description for the whole row and silences the child labels it
            // covers, so a screen reader announces the item once. Example in view mode:
            // "description, price, code, Size M, Quantity 2, stock text".
            var contentDescriptions = new List<string>
            {
                itemDescriptionTextView.Text,
                itemPriceTextView.Text,
                itemCodeTextView.ContentDescription
            };
            productImageView.ImportantForAccessibility = ImportantForAccessibility.No;
            itemDescriptionTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            itemPriceTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            itemCodeTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            // In edit mode this is set back to Yes below, so the quantity caption stays readable
            // next to its picker.
            quantityTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            selectedQuantityTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            stockAvailabilityTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            // In edit mode the pickers and remove button are made readable and the edit button is
            // silenced. In view mode it is the other way round, and the size, quantity and stock
            // texts are added to the row description.
            if (isEditing)
            {
                selectSizeButton.ImportantForAccessibility = ImportantForAccessibility.Yes;
                selectQuantityButton.ImportantForAccessibility = ImportantForAccessibility.Yes;
                removeItemTextView.ImportantForAccessibility = ImportantForAccessibility.Yes;
                editTextView.ImportantForAccessibility = ImportantForAccessibility.No;
                sizeTextView.ImportantForAccessibility = ImportantForAccessibility.Yes;
                quantityTextView.ImportantForAccessibility = ImportantForAccessibility.Yes;
            }
            else
            {
                contentDescriptions.Add(String.Format(TranslationProvider.Translate("Size {0}"), selectedSizeTextView.Text));
                contentDescriptions.Add(String.Format(TranslationProvider.Translate("Quantity {0}"), selectedQuantityTextView.Text));
                contentDescriptions.Add(stockAvailabilityTextView.Text);
                selectSizeButton.ImportantForAccessibility = ImportantForAccessibility.No;
                selectQuantityButton.ImportantForAccessibility = ImportantForAccessibility.No;
                removeItemTextView.ImportantForAccessibility = ImportantForAccessibility.No;
                editTextView.ImportantForAccessibility = ImportantForAccessibility.Yes;
                sizeTextView.ImportantForAccessibility = ImportantForAccessibility.No;
                selectedSizeTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            }
            
            // The list is joined with ", ". Any null entry becomes an empty item between
            // separators.
            ItemView.ContentDescription = string.Join(", ", contentDescriptions);
        }

        private void SetupPersonalisation()
        {
            // PersonalisationFields takes priority. CustomItemFields is used only when there are
            // no personalisation fields, and the container is hidden when neither has entries.
            if (ViewModel.BagItem.PersonalisationFields?.Any() == true)
            {
                personalisedItemCustomFields.Visibility = ViewStates.Visible;
                // Rows left from a previous bind of this recycled holder are cleared before new
                // ones are added.
                personalisedItemCustomFields.RemoveAllViews();
                // One layout-params object is shared by every added row: full width, height
                // wrapping the text.
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                foreach (var customItemField in ViewModel.BagItem.PersonalisationFields)
                {
                    // Any field whose name contains "image" in any case is skipped and given no
                    // row. The container is still shown even if every field is skipped.
                    if (customItemField.Field.Contains("image", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    
                    var captionValue = customItemField.Field + ": " + customItemField.Value;
                    // Only personalisation rows are marked important for accessibility.
                    // Custom-field rows below keep the default.
                    var textView = new TextView(GetActivity()) { Text = captionValue, ImportantForAccessibility = ImportantForAccessibility.Yes };
                    _labelStyleApplicator.ApplyStyle(textView, "BagPersonalisedItemCustomFields");
                    textView.LayoutParameters = layoutParams;
                    // SetPadding takes pixels, so the bottom gap is 7 px whatever the screen
                    // density.
                    textView.SetPadding(0, 0, 0, 7);
                    personalisedItemCustomFields.AddView(textView);
                }
            }
            else if (ViewModel.BagItem.CustomItemFields?.Any() == true)
            {
                personalisedItemCustomFields.Visibility = ViewStates.Visible;
                personalisedItemCustomFields.RemoveAllViews();
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                foreach (var customItemField in ViewModel.BagItem.CustomItemFields)
                {
                    if (customItemField.Field.Contains("image", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    
                    var captionValue = customItemField.Field + ": " + customItemField.Value;
                    var textView = new TextView(GetActivity()) { Text = captionValue };
                    _labelStyleApplicator.ApplyStyle(textView, "BagPersonalisedItemCustomFields");
                    textView.LayoutParameters = layoutParams;
                    textView.SetPadding(0, 0, 0, 7);
                    personalisedItemCustomFields.AddView(textView);
                }
            }
            else
            {
                personalisedItemCustomFields.Visibility = ViewStates.Gone;
                // Views are also cleared when hidden, so an item without fields keeps no rows from
                // a previous item.
                personalisedItemCustomFields.RemoveAllViews();
            }
        }

        /// <summary>
        /// Sends the quantity and option chosen in the dialogs through the base UpdateItem.
        /// SetEditMode(false) runs only after that call finishes; if UpdateItem throws, it is never
        /// reached and the row stays in edit mode.
        /// </summary>
        private async Task FinishEditing()
        {
            await UpdateItem(ViewModel.SelectedQuantity, ViewModel.SelectedOptionNumber);
            
            SetEditMode(false);
        }
    }
}
