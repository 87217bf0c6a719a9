/*
 * Button that shows a name and switches between normal, selected and out-of-stock looks by
 * changing label style, text colour and background drawable, then rebuilds its accessibility
 * description so screen readers hear the state. The name-taking constructor sets up the normal
 * look; the attribute constructors only run ButtonWithCustomFont's font handling and apply no chip
 * styling. Owners then call SetSelectedAppearance or SetOutOfStockAppearance to change state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid;
using TelmeZo.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Platform.Controls
{
    public class ChipTextButton : ButtonWithCustomFont
    {
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();

        protected ChipTextButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public ChipTextButton(Android.Content.Context context, string name) : base(context)
        {
            // Both values are pixel counts, converted from 16 dp and 8 dp by the density-aware
            // provider.
            var horizontalPaddingDp = _pixelDipConverterProvider.GetPixelFromDips(16);
            var verticalPaddingDp = _pixelDipConverterProvider.GetPixelFromDips(8);
            
            // Text must be set before SetContentDescription runs, because the description starts
            // with Text.
            Text = name;
            // Applied before the explicit colour and size calls below, so those two values win
            // over any the label style sets.
            _labelStyleApplicator.ApplyStyle(this, "ProductChipTextNormalLabel");
            SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.blue_dark)));
            SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
            SetPadding(horizontalPaddingDp, verticalPaddingDp, horizontalPaddingDp, verticalPaddingDp);
            SetMaxHeight(_pixelDipConverterProvider.GetPixelFromDips(36));
            SetBackgroundResource(Resource.Drawable.chip_text_button_normal_selector);
            Gravity = GravityFlags.Center;
            LetterSpacing = 0.04f;
            SetContentDescription(false, isOutOfStock: false);
        }
        
        public ChipTextButton(Android.Content.Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ChipTextButton(Android.Content.Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public void SetSelectedAppearance(bool isSelected)
        {
            // Text colour is not set in either branch, so it stays whatever the label style or an
            // earlier call left.
            if (isSelected)
            {
                _labelStyleApplicator.ApplyStyle(this, "ProductChipTextSelectedLabel");
                SetBackgroundResource(Resource.Drawable.chip_text_button_selected_selector);
            }
            else
            {
                _labelStyleApplicator.ApplyStyle(this, "ProductChipTextNormalLabel");
                SetBackgroundResource(Resource.Drawable.chip_text_button_normal_selector);
            }
            
            // Reports the chip as in stock, so any earlier "Unavailable" part is dropped from the
            // description.
            SetContentDescription(isSelected, isOutOfStock: false);
        }

        public void SetOutOfStockAppearance(bool isSelected)
        {
            // The label style is left as it was; only colour, background and description change.
            SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.transparent_strike_through)));
            SetBackgroundResource(isSelected ? Resource.Drawable.chip_text_button_out_of_stock_selected : Resource.Drawable.chip_text_button_out_of_stock);
            SetContentDescription(isSelected, isOutOfStock: true);
        }

        private void SetContentDescription(bool isSelected, bool isOutOfStock)
        {
            // Parts are joined in a fixed order: name, availability, selection. For Text "M", out
            // of stock and selected, the result is "M Unavailable Is selected", each added phrase
            // translated.
            var contentDescriptionList = new List<string> { Text };

            if (isOutOfStock)
                contentDescriptionList.Add("Unavailable".Translate());

            if (isSelected)
                contentDescriptionList.Add("Is selected".Translate());
            else
                contentDescriptionList.Add("Is not selected".Translate());

            ContentDescription = string.Join(" ", contentDescriptionList);
        }
    }
}
