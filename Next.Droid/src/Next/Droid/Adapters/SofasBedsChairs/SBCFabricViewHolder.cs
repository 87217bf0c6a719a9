/*
 * Shows a fabric group row: a title, a subtitle and a "From" price taken from the item's first
 * swatch group, above a grid of that group's swatches. The constructor works out how many 92-dip
 * swatch cells fit across the container and gives the grid that many columns. Each UpdateUI call
 * reapplies fixed label styles, builds a fresh SBCFabricViewAdapter aimed at the first swatch
 * group and fills the text labels.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Platform.Interfaces;
using TelmeZo;
using TelmeZo.Extensions;
using TelmeZo.Models;
using TelmeZo.Models.SBChairs;
using TelmeZo.Services.Interfaces;
using System.Linq;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using TN = TelmeZo.Extensions.StringExtensions;
using Math = Java.Lang.Math;

namespace Next.Droid.Adapters.SofasBedsChairs
{
    public class SBCFabricViewHolder : RecyclerView.ViewHolder, ISBCItemHolder
    {
        /// <summary>
        /// Replaced on every UpdateUI call, so it always belongs to the last bound item.
        /// </summary>
        public SBCFabricViewAdapter SwatchGroupAdapter { get; set; }

        public RecyclerView SwatchGroupRecycler { get; set; }

        public TextView titleTextView;
        public TextView subTitleTextView;
        public TextView rightAlignedTextView;

        private readonly IColorResources _colorResources;
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator;
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator;
        private readonly IFontProvider _fontProvider;
        private readonly IPixelDipConverterProvider _pixelDipConverter;
        private readonly ITranslationProvider _translationProvider;
        /// <summary>
        /// Width of one swatch cell in dips; the column count is the container width divided by
        /// this width in pixels.
        /// </summary>
        private const int FabricSwatchCellWidthDp = 92;

        public SBCFabricViewHolder(View itemView, IFontProvider fontProvider, IAndroidButtonStyleApplicator buttonStyleApplicator,
            IAndroidLabelStyleApplicator labelStyleApplicator, IColorResources colorResources, IPixelDipConverterProvider pixelDipConverter,
            ITranslationProvider translationProvider, int containerWidth) : base(itemView)
        {
            _fontProvider = fontProvider;
            _buttonStyleApplicator = buttonStyleApplicator;
            _labelStyleApplicator = labelStyleApplicator;
            _colorResources = colorResources;
            _pixelDipConverter = pixelDipConverter;
            _translationProvider = translationProvider;

            var cellWidth = _pixelDipConverter.GetPixelFromDips(FabricSwatchCellWidthDp);
            // Only whole columns count: a 1080-pixel container with cells of 241 pixels gives
            // 4.48, which becomes 4 columns, and the leftover width stays empty.
            var swatchItemsPerRow = Math.Floor(containerWidth / cellWidth);
            SwatchGroupRecycler = itemView.FindViewById<RecyclerView>(Resource.Id.swatchGroupRecycler);
            SwatchGroupRecycler.SetLayoutManager(new GridLayoutManager(itemView.Context, (int)swatchItemsPerRow));

            titleTextView = itemView.FindViewById<TextView>(Resource.Id.title);
            subTitleTextView = itemView.FindViewById<TextView>(Resource.Id.subTitle);
            rightAlignedTextView = itemView.FindViewById<TextView>(Resource.Id.rightAlignedText);
        }

        public void UpdateUI(ISBCBaseItem item)
        {
            ApplyStyling();

            var fabricItem = item as SBCItem;

            // TargetSwatchGroup is the first group, or null when the item has no groups.
            SwatchGroupAdapter = new SBCFabricViewAdapter(_colorResources, _labelStyleApplicator, _buttonStyleApplicator, _fontProvider, _translationProvider)
            {
                TargetSwatchGroup = fabricItem.SwatchGroups.FirstOrDefault(),
            };

            SwatchGroupRecycler.SetAdapter(SwatchGroupAdapter);
            var targetSwatchGroup = fabricItem.SwatchGroups.FirstOrDefault();

            // With no swatch group the grid adapter is still set, but the labels keep their
            // earlier text.
            if (targetSwatchGroup != null)
            {
                titleTextView.Text = targetSwatchGroup.Title ?? "";
                // The translated word "From" followed by the price, formatted in the currency set
                // in the session's content config.
                rightAlignedTextView.Text = TN.Translate("From") + " " + ClientSession.Current.ContentConfig.Currency.FormattedPrice(targetSwatchGroup.Price);

                // Falls back in order from composition text to material to title; a group with
                // empty composition and material "Linen" shows "Linen".
                subTitleTextView.Text = !targetSwatchGroup.CompositionString.IsNullOrEmpty()
                    ? targetSwatchGroup.CompositionString
                    : !targetSwatchGroup.Material.IsNullOrEmpty() ? targetSwatchGroup.Material : targetSwatchGroup.Title;
            }
        }

        /// <summary>
        /// Runs on every bind: title and price use the regular weight, the subtitle uses the thin
        /// weight, and all are size 12 in the primary text colour.
        /// </summary>
        void ApplyStyling()
        {
            var swatchGroupLabelStyle = new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular, string.Empty), fontSize: 12,
                textColor: _colorResources.TextPrimaryColor);

            var swatchGroupSubLabelStyle = new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Thin, string.Empty), fontSize: 12,
                textColor: _colorResources.TextPrimaryColor);

            _labelStyleApplicator.ApplyStyle(titleTextView, swatchGroupLabelStyle);
            _labelStyleApplicator.ApplyStyle(rightAlignedTextView, swatchGroupLabelStyle);

            _labelStyleApplicator.ApplyStyle(subTitleTextView, swatchGroupSubLabelStyle);
        }
    }

}
