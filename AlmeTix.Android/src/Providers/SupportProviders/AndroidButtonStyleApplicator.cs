/*
 * Applies a ButtonControlStyle to a native Android button by turning each style value that is set
 * into the matching view property. ApplyStyle walks the style's nullable members in a fixed order
 * and skips any that are unset. It uses the injected providers to load typefaces, convert dip
 * values to pixels, title-case text and check whether the session language is right-to-left. A
 * MaterialButton gets its corners, stroke, icon tint and background through MaterialButton
 * properties, while any other button gets a GradientDrawable background. GetTextAlignment maps
 * Forms text alignment onto Android view alignment.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Button;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Android.Widget.Button;
using Color = Xamarin.Forms.Color;
using Matrix = Android.Graphics.Matrix;
using TextAlignment = Android.Views.TextAlignment;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class AndroidButtonStyleApplicator : ControlStyleApplicator<Button, ButtonControlStyle>, IAndroidButtonStyleApplicator
    {
        private readonly ITypefaceLoadingProvider _typefaceLoadingProvider;

        private readonly IPixelDipConverterProvider _pixelDipConverterProvider;

        private readonly IStringFormatProvider _stringFormatProvider;

        /// <summary>
        /// Read only to check whether the selected language is right-to-left when a trailing image
        /// is added.
        /// </summary>
        private readonly IClientSession _clientSession;
        
        public AndroidButtonStyleApplicator(
            IControlStyleProvider controlStyleProvider,
            ITypefaceLoadingProvider typefaceLoadingProvider,
            IPixelDipConverterProvider pixelDipConverterProvider,
            IStringFormatProvider stringFormatProvider,
            IClientSession clientSession) : base(controlStyleProvider)
        {
            _typefaceLoadingProvider = typefaceLoadingProvider;
            _pixelDipConverterProvider = pixelDipConverterProvider;
            _stringFormatProvider = stringFormatProvider;
            _clientSession = clientSession;
        }

        /// <summary>
        /// Both arguments are required. Each later step runs only when its style member is
        /// non-null, so a style with everything unset leaves the button untouched. Order matters:
        /// the underline colour step comes after the text colour step and so wins, and text casing
        /// works on whatever Text the button holds at this moment.
        /// </summary>
        public override void ApplyStyle(Button button, ButtonControlStyle style)
        {
            if (button == null)
            {
                throw new ArgumentNullException(nameof(button));
            }
            if (style == null)
            {
                throw new ArgumentNullException(nameof(style));
            }
            
            // The font path goes through the typeface provider, which caches by path, so styling
            // many buttons loads each font file once.
            if (style.Font != null)
            {
                Typeface font = _typefaceLoadingProvider.GetFont(style.Font.FontPath);

                bool hasBoldStyle = style.FontAttributes.HasFlag(FontAttributes.Bold);
                bool hasItalicStyle = style.FontAttributes.HasFlag(FontAttributes.Italic);

                TypefaceStyle typefaceStyle = TypefaceStyle.Normal;
                // Bold and italic combine into one TypefaceStyle. For example, FontAttributes
                // Bold|Italic gives BoldItalic, Italic alone gives Italic, and no flags keep
                // Normal.
                if (hasBoldStyle & hasItalicStyle)
                {
                    typefaceStyle = TypefaceStyle.BoldItalic;
                }
                else if (hasBoldStyle)
                {
                    typefaceStyle = TypefaceStyle.Bold;
                }
                else if (hasItalicStyle)
                {
                    typefaceStyle = TypefaceStyle.Italic;
                }

                button.SetTypeface(font, typefaceStyle);
            }
            if (style.TextColor != null)
            {
                Color textColor = style.TextColor.Value;
                button.SetTextColor(textColor.ToAndroid());

                // On a MaterialButton the icon is tinted with the same colour, so icon and label
                // match.
                if (button is MaterialButton materialButton)
                {
                    materialButton.IconTint = global::Android.Content.Res.ColorStateList.ValueOf(new global::Android.Graphics.Color(textColor.ToAndroid().ToArgb()));
                }
            }
            // Background, corners and border are touched only when there is a background colour or
            // a complete border (colour and width). A style with only CornerRadius, or a border
            // colour without a width, changes none of them.
            if ((style.BackgroundColor != null) || ((style.BorderColor != null) && (style.BorderWidth != null)))
            {
                if(button is MaterialButton materialButton)
                {
                    if (style.CornerRadius != null)
                    {
                        // Corner radius and stroke width are dip values converted to pixels, e.g.
                        // 8 dips at density 2.0 become 16 px.
                        materialButton.CornerRadius = _pixelDipConverterProvider.GetPixelFromDips(style.CornerRadius.Value);
                    }
                    if (style.BorderColor != null)
                    {
                        Color borderColor = style.BorderColor.Value;
                        if (style.BorderWidth != null)
                        {
                            materialButton.StrokeWidth = _pixelDipConverterProvider.GetPixelFromDips(style.BorderWidth.Value);
                            materialButton.StrokeColor = global::Android.Content.Res.ColorStateList.ValueOf(new global::Android.Graphics.Color(borderColor.ToAndroid().ToArgb()));
                        }
                    }
                    // An unset background colour falls back to transparent, so a border-only style
                    // draws just the outline.
                    materialButton.SetBackgroundColor((style.BackgroundColor ?? Xamarin.Forms.Color.Transparent).ToAndroid());
                }
                else
                {
                    // Non-Material buttons get a new rectangular GradientDrawable that replaces
                    // whatever background the button had.
                    GradientDrawable gradientDrawable = new GradientDrawable();
                    gradientDrawable.SetShape(ShapeType.Rectangle);

                    if (style.CornerRadius != null)
                    {
                        int cornerRadius = _pixelDipConverterProvider.GetPixelFromDips(style.CornerRadius.Value);
                        gradientDrawable.SetCornerRadius(cornerRadius);
                    }
                    if (style.BorderColor != null)
                    {
                        Color borderColor = style.BorderColor.Value;

                        if (style.BorderWidth != null)
                        {
                            int borderWidth = _pixelDipConverterProvider.GetPixelFromDips(style.BorderWidth.Value);
                            var borderColorNative = new global::Android.Graphics.Color(borderColor.ToAndroid().ToArgb());
                            gradientDrawable.SetStroke(borderWidth, borderColorNative);
                        }
                    }
                    var backgroundColor = style.BackgroundColor ?? Xamarin.Forms.Color.Transparent;
                    gradientDrawable.SetColor(backgroundColor.ToAndroid().ToArgb());

                    button.Background = gradientDrawable;
                }
            }
            if (style.FontSize != null)
            {
                // Font size is given in scaled pixels, so it follows the user's system font scale.
                button.SetTextSize(ComplexUnitType.Sp, style.FontSize.Value);
            }
            // Casing rewrites the current Text once; text assigned after ApplyStyle is not
            // transformed.
            if (style.TextCaseRequest == TextCaseRequest.ForceCaps)
            {
                // ToUpper uses the current culture; a null Text stays null.
                button.Text = button.Text?.ToUpper();
            }
            else if (style.TextCaseRequest == TextCaseRequest.ForceTitleCase)
            {
                button.Text = _stringFormatProvider.ToTitleCase(button.Text);
            }
            if (style.Padding != null)
            {
                Thickness padding = style.Padding.Value;

                // Each Thickness side is a dip value converted separately to whole pixels.
                int paddingLeft = _pixelDipConverterProvider.GetPixelFromDips((float)padding.Left);
                int paddingTop = _pixelDipConverterProvider.GetPixelFromDips((float)padding.Top);
                int paddingRight = _pixelDipConverterProvider.GetPixelFromDips((float)padding.Right);
                int paddingBottom = _pixelDipConverterProvider.GetPixelFromDips((float)padding.Bottom);

                button.SetPadding(paddingLeft, paddingTop, paddingRight, paddingBottom);
            }
            if (style.TextAlignment != null)
            {
                button.TextAlignment = GetTextAlignment(style.TextAlignment.Value);
            }
            if (style.TextCharacterSpacing != null)
            {
                button.LetterSpacing = style.TextCharacterSpacing.Value;
            }
            if (style.UnderlineColour != null)
            {
                // This replaces any colour set from TextColor above, so the underline and the
                // label share UnderlineColour.
                button.SetTextColor(style.UnderlineColour.Value.ToAndroid());
                button.PaintFlags |= PaintFlags.UnderlineText;
            }
            if(style.HasRightImage != null)
            {
                // The image is added only when HasRightImage is true and an image name is given.
                // The name is looked up as a drawable resource in the application's package.
                if(style.HasRightImage.Value && !string.IsNullOrEmpty(style.ImageName))
                {
                    Context context = button.Context.ApplicationContext;
                    // Sizes are dips scaled by display density. At density 2.0, dimen is 24 and
                    // the margin is 32, so the bitmap is scaled to 12 x 24 px (half as wide as
                    // tall) with 32 px between image and text.
                    int dimen = (int)(12 * context.Resources.DisplayMetrics.Density);
                    int marginInPx = (int)(16 * context.Resources.DisplayMetrics.Density);
                    int imageResourceId = context.Resources.GetIdentifier(style.ImageName, "drawable", context.PackageName);
                    Bitmap bmp = Bitmap.CreateScaledBitmap(BitmapFactory.DecodeResource(context.Resources, imageResourceId), dimen / 2, dimen, false);

                    // For right-to-left languages the bitmap is mirrored horizontally (x scale -1)
                    // and placed on the left, which is the trailing side in that reading
                    // direction.
                    if(_clientSession.Country.SelectedLanguage.IsRightToLeft)
                    {
                        Matrix matrix = new Matrix();
                        matrix.PreScale(-1.0f, 1.0f);
                        bmp = Bitmap.CreateBitmap(bmp, 0, 0, bmp.Width, bmp.Height, matrix, false);

                        BitmapDrawable bitmapDrawable = new BitmapDrawable(context.Resources, bmp);

                        // https://developer.android.com/reference/android/widget/TextView#setCompoundDrawablesWithIntrinsicBounds(android.graphics.drawable.Drawable,%20android.graphics.drawable.Drawable,%20android.graphics.drawable.Drawable,%20android.graphics.drawable.Drawable)
                        button.SetCompoundDrawablesWithIntrinsicBounds(left: bitmapDrawable, right: null, top: null, bottom: null);
                    }
                    else
                    {
                        BitmapDrawable bitmapDrawable = new BitmapDrawable(context.Resources, bmp);

                        // https://developer.android.com/reference/android/widget/TextView#setCompoundDrawablesWithIntrinsicBounds(android.graphics.drawable.Drawable,%20android.graphics.drawable.Drawable,%20android.graphics.drawable.Drawable,%20android.graphics.drawable.Drawable)
                        button.SetCompoundDrawablesWithIntrinsicBounds(left: null, right: bitmapDrawable, top: null, bottom: null);
                    }
                    // Applied in both branches as the gap between the compound drawable and the
                    // text.
                    button.CompoundDrawablePadding = marginInPx;
                }
            }
            if (style.Height != null)
            {
                // Height is set only when the button sits in a LinearLayout; with any other layout
                // parameters the style's Height is ignored. Reassigning LayoutParameters makes the
                // view pick up the change.
                if (button.LayoutParameters is global::Android.Widget.LinearLayout.LayoutParams linearLayoutParams)
                {
                    linearLayoutParams.Height = _pixelDipConverterProvider.GetPixelFromDips(style.Height.Value);
                    button.LayoutParameters = linearLayoutParams;
                }
            }
        }

        /// <summary>
        /// Start and End map to ViewStart and ViewEnd, which follow the view's layout direction and
        /// so flip under right-to-left layouts. Any other value falls back to Inherit.
        /// </summary>
        internal static TextAlignment GetTextAlignment(Xamarin.Forms.TextAlignment textAlignment)
        {
            switch (textAlignment)
            {
                case Xamarin.Forms.TextAlignment.Start:
                    return TextAlignment.ViewStart;

                case Xamarin.Forms.TextAlignment.Center:
                    return TextAlignment.Center;

                case Xamarin.Forms.TextAlignment.End:
                    return TextAlignment.ViewEnd;

                default:
                    return TextAlignment.Inherit;
            }
        }
    }
}
