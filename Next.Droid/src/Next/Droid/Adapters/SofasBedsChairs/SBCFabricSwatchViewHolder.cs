/*
 * Shows one fabric swatch in the sofa, bed and chair option lists and adds a delivery label to the
 * option cell built by the base holder. The constructor records the label's original background
 * and padding, so UpdateUI can switch between a highlighted look for zero-week delivery and the
 * original look. ApplyStyling sets the default label styles. A tap on the selected-indicator image
 * publishes an SBCFabricInformationMessage through MessageHub.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Models.SBChairs;
using TelmeZo.Services.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Adapters.SofasBedsChairs
{
    public class SBCFabricSwatchViewHolder : SBCBaseOptionViewHolder, View.IOnClickListener
    {
        TextView DeliveryTextView;
        readonly Drawable _defaultDeliveryBackground;
        /// <summary>
        /// Captured once from the inflated layout, before any highlighting, so the non-highlighted
        /// branch can restore them exactly.
        /// </summary>
        readonly int _defaultPaddingLeft, _defaultPaddingTop, _defaultPaddingRight, _defaultPaddingBottom;
        /// <summary>
        /// In dips and converted to pixels when used; this gives 8 pixels if the converter maps one
        /// dip to two pixels.
        /// </summary>
        const int HighlightedLabelPadding = 4;
        /// <summary>
        /// Resolved from the service container when the field is initialised, which happens before
        /// the constructor body runs.
        /// </summary>
        readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();

        public SBCFabricSwatchViewHolder(View itemView, IColorResources colorResources, IAndroidLabelStyleApplicator labelStyleApplicator,
            IAndroidButtonStyleApplicator buttonStyleApplicator, IFontProvider fontProvider, ITranslationProvider translationProvider) : base(itemView, colorResources, labelStyleApplicator, buttonStyleApplicator,
            fontProvider, translationProvider)
        {
            DeliveryTextView = itemView.FindViewById<TextView>(Resource.Id.delivery);
            _defaultDeliveryBackground = DeliveryTextView.Background;
            _defaultPaddingLeft = DeliveryTextView.PaddingLeft;
            _defaultPaddingTop = DeliveryTextView.PaddingTop;
            _defaultPaddingRight = DeliveryTextView.PaddingRight;
            _defaultPaddingBottom = DeliveryTextView.PaddingBottom;
            // The holder itself is the click listener, so OnClick runs for taps on the indicator
            // image.
            SelectedIndicatorImageView.SetOnClickListener(this);
        }
        public override void UpdateUI(ISBCBaseItem item)
        {
            base.UpdateUI(item);

            // Items that are not a Swatch get only the base update, and the delivery label keeps
            // whatever it showed before.
            if (item is Swatch swatch)
            {
                // DeliveryDesc replaces {0} in the translated format, so "2 weeks" gives "in 2
                // weeks" when the translation leaves the text as it is.
                DeliveryTextView.Text = string.Format(_translationProvider.Translate("in {0}"), item.DeliveryDesc);

                // Zero weeks marks quick delivery; the label gets padding, a tinted background and
                // the title style so it stands out. Other swatches get the default look back, so a
                // recycled holder does not keep the highlight.
                if (swatch.DeliveryWeeks == 0)
                {
                    var padding = _pixelDipConverter.GetPixelFromDips(HighlightedLabelPadding);
                    // Only horizontal padding is applied here; vertical padding is set to zero
                    // rather than to the layout's own values.
                    DeliveryTextView.SetPadding(padding, 0, padding, 0);
                    DeliveryTextView.SetBackgroundColor(Color.Rgb(243, 234, 203));
                    _labelStyleApplicator.ApplyStyle(DeliveryTextView, "SBCSwatchTitleLabel");
                }
                else
                {
                    DeliveryTextView.SetPadding(_defaultPaddingLeft, _defaultPaddingTop, _defaultPaddingRight, _defaultPaddingBottom);
                    DeliveryTextView.Background = _defaultDeliveryBackground;
                    _labelStyleApplicator.ApplyStyle(DeliveryTextView, "SBCSwatchDeliveryLabel");
                }
            }
        }

        public override int GetPlaceHolderResource()
        {
            return Resource.Drawable.sbc_swatch_placeholder;
        }

        public void OnClick(View v)
        {
            MessageHub.Current.Publish(new SBCFabricInformationMessage());
        }

        public override void ApplyStyling()
        {
            base.ApplyStyling();
            // Same style as the non-highlighted branch of UpdateUI.
            _labelStyleApplicator.ApplyStyle(DeliveryTextView, "SBCSwatchDeliveryLabel");
            _labelStyleApplicator.ApplyStyle(TitleTextView, "SBCSwatchTitleLabel");          
        }
    }
}
