/*
 * Drives one saved-for-later row. The constructor stores three callbacks supplied by the owner and
 * runs SaveForLaterInitView, which looks up the views once, sets the fixed translated button texts
 * and registers the Move To Bag and Remove clicks. SaveForLaterInitViewHolder must be called on
 * each bind. It stores the AppSavedItem that OnClick later passes to the callbacks, fills the
 * texts, shows or hides the brand and markdown labels, sizes the brand line and restyles the
 * labels. OnClick routes taps on the two buttons and the product image to the callbacks and
 * ignores repeats within two seconds.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.ViewModels;

namespace Next.Droid.Adapters.SaveForLater
{
    public class SaveForLaterViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
       
        /// <summary>
        /// These callbacks return a Task, but OnClick invokes them without waiting for it. The
        /// two-second throttle is therefore what keeps repeat taps out while a call runs.
        /// </summary>
        protected Func<AppSavedItem, int?, Task> ViewHolderAction_MoveToBagClicked;
        protected Func<AppSavedItem, int?, Task> ViewHolderAction_RemoveSaveForLaterClicked;
        protected Action<AppSavedItem> ViewHolderAction_SavedItemProductImageClicked;
        protected ShoppingBagItemViewModel ItemViewModel;

        protected TelmeZo.ViewModels.ShoppingBagViewModel ViewModel;
        protected BagCellItem BagCellItem;
        protected AppSavedItem AppSavedItem;

        protected View BottomViewDivider;
        protected ResizableImageView SFLProductImageView;
        protected TextView SFLPriceText;
        protected TextView SFLProductCodeText;
        protected TextView SFLProductBrandNameText;
        protected TextView SFLDecriptionText;
        protected TextView SFLProductSizeText;
        protected TextView MoveToBagSFLTextView;
        protected TextView RemoveFromSFLTextView;
        protected TextView BrandedMarkdownEventTextView;

        protected RelativeLayout InfoPopupLayout;
        protected TextView InfoPopupTitle;
        protected TextView InfoPopupMessage;

        /// <summary>
        /// Time of the last accepted Move To Bag tap, in SystemClock.ElapsedRealtime milliseconds.
        /// </summary>
        long sflLastClickTimeSpan;
        /// <summary>
        /// Time of the last accepted Remove or product image tap. The two share this field, so a
        /// tap on either within two seconds of the other is ignored.
        /// </summary>
        long sflLastClickDuration;

        public SaveForLaterViewHolder(View itemView, 
                                        Func<AppSavedItem, int?, Task> viewHolderAction_MoveToBagClicked, 
                                        Func<AppSavedItem, int?, Task> viewHolderAction_RemoveSaveForLaterClicked,
                                        Action<AppSavedItem> viewHolderAction_SavedItemProductImageClicked):base(itemView)
        {
            this.ViewHolderAction_MoveToBagClicked = viewHolderAction_MoveToBagClicked;
            this.ViewHolderAction_RemoveSaveForLaterClicked = viewHolderAction_RemoveSaveForLaterClicked;
            this.ViewHolderAction_SavedItemProductImageClicked = viewHolderAction_SavedItemProductImageClicked;
            SaveForLaterInitView(itemView);
        }

        /// <summary>
        /// Runs once per holder: views are found and the fixed texts and button listeners are set
        /// here. Per-item values come later from SaveForLaterInitViewHolder.
        /// </summary>
        protected void SaveForLaterInitView(View itemView)
        {
            BottomViewDivider = itemView.FindViewById<View>(Resource.Id.BottomViewDivider);
            SFLProductImageView = itemView.FindViewById<ResizableImageView>(Resource.Id.ProByItemLayoutSFLProductImageView);
            SFLPriceText = itemView.FindViewById<TextView>(Resource.Id.ProByItemLayoutSFLPriceText);
            SFLProductCodeText = itemView.FindViewById<TextView>(Resource.Id.ProByItemLayoutSFLProductCodeText);
            SFLProductBrandNameText = itemView.FindViewById<TextView>(Resource.Id.ProByItemLayoutSFLProductBrandNameText);
            SFLDecriptionText = itemView.FindViewById<TextView>(Resource.Id.ProByItemLayoutSFLDecriptionText);
            SFLProductSizeText = itemView.FindViewById<TextView>(Resource.Id.ProByItemLayoutSFLProductSizeText);
            MoveToBagSFLTextView = itemView.FindViewById<TextView>(Resource.Id.ProByItemLayoutMoveToBagSaveForLaterTextView);
            RemoveFromSFLTextView = itemView.FindViewById<TextView>(Resource.Id.ProByItemLayoutRemoveFromSaveForLaterTextView);
            BrandedMarkdownEventTextView = itemView.FindViewById<TextView>(Resource.Id.BrandedMarkdownEventTextView);

            itemView.SetBackgroundColor(_colorResources.BackgroundDefaultColor.ToAndroid());

            BrandedMarkdownEventTextView.Text = _stringProvider.SaveForLaterBrandedMarkdownText;
            MoveToBagSFLTextView.Text = _translationProvider.Translate("Move To Bag");
            RemoveFromSFLTextView.Text = _translationProvider.Translate("Remove");

            MoveToBagSFLTextView.SetOnClickListener(this);
            RemoveFromSFLTextView.SetOnClickListener(this);
        }

        /// <summary>
        /// Resolves both applicators from Ioc on every call and reapplies all label and button
        /// styles. It runs at the end of each bind, after the texts are set.
        /// </summary>
        void ApplyStyling()
        {
            var labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
            var labelButtonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelButtonStyleApplicator>();

            BottomViewDivider.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());

            labelStyleApplicator.ApplyStyle(SFLPriceText, "BagItemPriceLabel");
            labelStyleApplicator.ApplyStyle(SFLProductCodeText, "BagItemProductCodeLabel");
            labelStyleApplicator.ApplyStyle(SFLDecriptionText, "SavedForLaterItemTitleLabel");
            labelStyleApplicator.ApplyStyle(SFLProductBrandNameText, "SavedForLaterItemBrandLabel");
            labelStyleApplicator.ApplyStyle(SFLProductSizeText, "BagItemSizeLabel");
            labelStyleApplicator.ApplyStyle(BrandedMarkdownEventTextView, "SavedForLaterBrandedMarkdownLabel");

            labelButtonStyleApplicator.ApplyStyle(MoveToBagSFLTextView, "SavedForLaterMoveToBagButton");
            labelButtonStyleApplicator.ApplyStyle(RemoveFromSFLTextView, "SavedForLaterRemoveButton");
        }

        /// <summary>
        /// Sets the brand line's height in pixels by multiplying the dp value from
        /// IAppValueProvider by the display density, and the int cast truncates the result. For
        /// example, 20 dp at density 2.625 is 52.5, giving 52 px; an empty brand gives 0.
        /// </summary>
        void UpdateBrandNameHeight()
        {
            var appValueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

            // Heights are defined in device-independent pixels so need to convert to px by multiplying display density
            var appBrandNameHeight = !string.IsNullOrEmpty(SFLProductBrandNameText.Text) ? appValueProvider.GetFavouriteBrandNameHeight() : 0;
            int itemViewBrandNameHeightInPx = (int)(appBrandNameHeight * SFLProductBrandNameText.Context.Resources.DisplayMetrics.Density);
            // The LayoutParams object is changed and then assigned back, which makes the view take
            // the new height.
            ViewGroup.LayoutParams viewGrouplayoutParams = SFLProductBrandNameText.LayoutParameters;
            viewGrouplayoutParams.Height = itemViewBrandNameHeightInPx;
            SFLProductBrandNameText.LayoutParameters = viewGrouplayoutParams;
        }

        /// <summary>
        /// Each bind replaces the item that OnClick hands to the callbacks, so this must run before
        /// the row can be tapped.
        /// </summary>
        public void SaveForLaterInitViewHolder(AppSavedItem savedItem, bool isBrandedMarkdarkdownItem)
        {
            this.AppSavedItem = savedItem;
            SaveForLaterProductImage(savedItem);

            SFLPriceText.Text = _clientSession.ContentConfig.Currency.FormattedPrice(savedItem.Price);
            // For example, a translated "Size" with SizeDescription "12" shows "Size: 12".
            SFLProductSizeText.Text = _translationProvider.Translate("Size") + ": " + savedItem.SizeDescription;
            SFLProductCodeText.Text = savedItem.ItemNumber;
            SFLProductBrandNameText.Text = savedItem.Brand;
            SFLDecriptionText.Text = savedItem.ItemDescription;
            BrandedMarkdownEventTextView.Visibility = isBrandedMarkdarkdownItem ? ViewStates.Visible : ViewStates.Gone;

            // A null or empty brand hides the label here and also gets zero height in
            // UpdateBrandNameHeight.
            SFLProductBrandNameText.Visibility = string.IsNullOrEmpty(SFLProductBrandNameText.Text) ? ViewStates.Gone : ViewStates.Visible;
            UpdateBrandNameHeight();

            ApplyStyling();
        }

        void SaveForLaterProductImage(AppSavedItem savedItem)
        {
            // Cleared first so a recycled row shows no old picture while Glide loads, and stays
            // blank when the item has no ImageUrl.
            SFLProductImageView.SetImageBitmap(null);
            SFLProductImageView.ContentDescription = savedItem.ItemDescription;
            // The image listener is registered on every bind, unlike the buttons, which are
            // registered once in SaveForLaterInitView.
            SFLProductImageView.SetOnClickListener(this);
            string imageUrl = savedItem.ImageUrl;
            if (!string.IsNullOrEmpty(imageUrl))
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imageUrl).Into(SFLProductImageView);
            }
        }

        /// <summary>
        /// Each branch compares elapsed realtime with its stored timestamp. With a last accepted
        /// tap at 10,000 ms, a tap at 11,500 gives 1,500, which is under 2,000, so it is dropped. A
        /// tap at 12,100 passes and becomes the new timestamp. The timestamps start at 0, so a
        /// first tap passes once the device has been up for two seconds.
        /// </summary>
        public void OnClick(View view)
        {
            if(view.Id == Resource.Id.ProByItemLayoutMoveToBagSaveForLaterTextView)
            {
                if (SystemClock.ElapsedRealtime() - sflLastClickTimeSpan < 2000) //Prevents any multi tap while API call is not yet processed.
                    return;

                sflLastClickTimeSpan = SystemClock.ElapsedRealtime();
                ViewHolderAction_MoveToBagClicked?.Invoke(AppSavedItem, LayoutPosition);
            }
            else if (view.Id == Resource.Id.ProByItemLayoutRemoveFromSaveForLaterTextView)
            {
                if (SystemClock.ElapsedRealtime() - sflLastClickDuration < 2000)
                    return;

                sflLastClickDuration = SystemClock.ElapsedRealtime();
                ViewHolderAction_RemoveSaveForLaterClicked?.Invoke(AppSavedItem, LayoutPosition);
            }
            else if(view.Id == Resource.Id.ProByItemLayoutSFLProductImageView)
            {
                if (SystemClock.ElapsedRealtime() - sflLastClickDuration < 2000) 
                    return;

                sflLastClickDuration = SystemClock.ElapsedRealtime();
                ViewHolderAction_SavedItemProductImageClicked?.Invoke(AppSavedItem);
            }
        }
    }
}
