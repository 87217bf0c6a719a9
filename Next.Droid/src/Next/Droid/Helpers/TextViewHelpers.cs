/*
 * TextView extension methods, chiefly for styling substrings marked by a delimiter. Text is split
 * on the delimiter's characters, alternate tokens count as marked, and each marked token gets
 * clickable, typeface, underline, size, colour and top-alignment spans at its offset in the text
 * with delimiters removed. One SetCustomFontforSubString overload takes loose parameters and
 * builds the spans itself. The other hands a FontPropertiesObject to ManipulateSpannableString,
 * which also preserves spans already on a source spannable. Paint-flag and obsolete translation
 * helpers complete the set.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Next.Droid.Platform.Controls;
using TelmeZo.Extensions;
using Org.Json;
using AlmeTix.Android.Helpers;

namespace Next.Droid.Helpers
{
    public static class TextViewHelpers
    {
        /// <summary>
        /// Passed to SetSpan when no span flags are wanted; the typeface spans use
        /// ExclusiveExclusive instead.
        /// </summary>
        private const SpanTypes NoSpanFlags = 0;

        public static void SetUnderline(this TextView view)
        {
            // Assigns the flag set outright, replacing any other paint flags, so calling
            // SetStrikethrough afterwards removes the underline.
            view.PaintFlags = PaintFlags.UnderlineText;
        }

        public static void SetStrikethrough(this TextView view)
        {
            view.PaintFlags = PaintFlags.StrikeThruText;
        }

        [Obsolete("Translate using ITranslationProvider and assign.")]
        public static void Translate(this TextView textView)
        {
            // A null view throws ArgumentNullException; null text stays null because of the
            // null-conditional call.
            textView = textView ?? throw new ArgumentNullException(nameof(textView));
            textView.Text = textView.Text?.Translate();
        }

        [Obsolete("Translate using ITranslationProvider and assign.")]
        public static void Translate(this Button button)
        {
            if (button.Text != null || button.Text != string.Empty)
            {
                var translatedText = button?.Text?.Translate();
                if (translatedText != null || button.Text != string.Empty) button.Text = translatedText;
            }
        }

        public static void SetCustomFontforSubString(this TextView view, string delimiter,
            FontPropertiesObject fontPropertiesObject)
        {
            var ss = ManipulateSpannableString(delimiter, fontPropertiesObject);
            view.SetText(ss, TextView.BufferType.Spannable);
        }

        public static void SetCustomFontforSubString(this TextView view, string delimiter, string text,
            Activity activity = null, Context context = null, string fontName = null, bool underline = false,
            bool changeColour = false, bool verticalAlignmentTop = false, int colorR = 0, int colorG = 0, int colorB = 0,
            int colorA = 255, int fontSizeDP = -1, Action clickAction = null, Action[] clickActions = null)
        {
            // Splits on each character of the delimiter and drops empty entries; "Buy *now* today"
            // with "*" gives ["Buy ", "now", " today"].
            var tokens = text.Split(delimiter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var count = 0;
            // Chooses which token indexes count as marked: odd ones by default, even ones when the
            // text opens with the delimiter. "Buy *now* today" marks index 1 ("now"), while
            // "*Sale* ends" gives ["Sale", " ends"] and marks index 0.
            var baseValue = 1;
            // Index into clickActions: the n-th marked token gets the n-th action, and marked
            // tokens beyond the array's length get none.
            var dynamicClickableSpanCount = 0;

            // Span offsets refer to this delimiter-free string; count adds up token lengths to
            // locate each token's start in it, e.g. "now" in "Buy now today" starts at 4.
            var ss = new SpannableString(text.Replace(delimiter, ""));

            if (text.StartsWith(delimiter))
            {
                baseValue = 0;
            }

            for (var i = 0; i < tokens.Length; i++)
            {
                if (i % 2 == baseValue)
                {
                    // A single clickAction is attached to every marked token.
                    if (clickAction != null)
                        ss.SetSpan(new CustomClickableSpan(clickAction), count, count + tokens[i].Length,
                            NoSpanFlags);

                    if (clickActions != null && dynamicClickableSpanCount < clickActions.Length)
                    {
                        var clickAction2 = new CustomClickableSpan(clickActions[dynamicClickableSpanCount]);
                        ss.SetSpan(clickAction2, count, count + tokens[i].Length, NoSpanFlags);
                        dynamicClickableSpanCount++;
                    }

                    if (fontName != null && activity != null)
                        ss.SetSpan(new TypefaceSpanWithCustomFont(fontName, activity.Assets), count,
                            count + tokens[i].Length, SpanTypes.ExclusiveExclusive);

                    if (fontName != null && context != null)
                        ss.SetSpan(new TypefaceSpanWithCustomFont(fontName, context.Assets), count,
                            count + tokens[i].Length, SpanTypes.ExclusiveExclusive);

                    if (underline)
                        ss.SetSpan(new UnderlineSpan(), count, count + tokens[i].Length, NoSpanFlags);

                    // The true argument makes AbsoluteSizeSpan read the size in dips; 0 is still
                    // applied.
                    if (fontSizeDP >= 0)
                        ss.SetSpan(new AbsoluteSizeSpan(fontSizeDP, true), count, count + tokens[i].Length,
                            NoSpanFlags);

                    if (changeColour)
                    {
                        var col = new Color(colorR, colorG, colorB, colorA);
                        ss.SetSpan(new ForegroundColorSpan(col), count, count + tokens[i].Length,
                            NoSpanFlags);
                    }

                    if (verticalAlignmentTop)
                    {
                        // Uses the view's current TextSize, in pixels, at the moment the spans are
                        // built.
                        ss.SetSpan(new CustomVerticalReplacementSpan(view.TextSize), count, count + tokens[i].Length,
                            NoSpanFlags);
                    }
                }

                // Advances for every token, marked or not, so the offsets stay cumulative.
                count = count + tokens[i].Length;
            }

            view.SetText(ss, TextView.BufferType.Spannable);
        }
        
        /// <summary>
        /// Copies the source into a SpannableStringBuilder, so spans already on a given
        /// SpannableString are kept. It then deletes delimiter pairs from the builder and computes
        /// token offsets from the untouched Text. Finally it applies the spans and returns a new
        /// SpannableString. As a side effect, the caller's Text is overwritten.
        /// </summary>
        public static SpannableString ManipulateSpannableString(string delimiter, FontPropertiesObject fontPropertiesObject)
        {
            var startIndex = 0;
            var stopIndex = 0;

            var count = 0;
            var baseValue = 1;
            var dynamicClickableSpanCount = 0;
            string[] tokens;

            // A SpannableString takes precedence over Text; if both are null, the result is built
            // from an empty string.
            var spanString = fontPropertiesObject.SpannableString ?? new SpannableString(fontPropertiesObject.Text ?? String.Empty);
            var stringBuilder = new SpannableStringBuilder(spanString);

            fontPropertiesObject.Text = spanString?.ToString() ?? string.Empty;

            // Every pair of delimiters is taken out of the builder text, so token offsets match it
            // when there is more than one marked part.
            if (fontPropertiesObject.Text.Length > 0 && delimiter?.Length <= fontPropertiesObject.Text.Length)
            {
                // Finds the first delimiter and the next one after it, which form the first marked
                // pair.
                startIndex = fontPropertiesObject.Text?.IndexOf(delimiter) ?? 0;
                stopIndex = fontPropertiesObject.Text?.IndexOf(delimiter, startIndex + 1) ?? 0;
                var removed = 0;
                while (startIndex != -1 && stopIndex != -1)
                {
                    // Indexes come from the unchanged Text, so each one is shifted left by the
                    // characters already removed. The closing delimiter is removed first, so the
                    // opening index is still valid. For "a*b*c*d*": pair 1,3 leaves "abc*d*" with
                    // removed 2; pair 5,7 maps to 3,5, giving "abcd".
                    stringBuilder.Replace(stopIndex - removed, stopIndex - removed + delimiter?.Length ?? default(int), "");
                    stringBuilder.Replace(startIndex - removed, startIndex - removed + delimiter?.Length ?? default(int), "");
                    removed += 2 * delimiter.Length;
                    // The next search starts past the closing delimiter. An empty delimiter ends
                    // the loop after one no-op pass, and a delimiter with no partner stays in the
                    // builder.
                    startIndex = delimiter.Length > 0 ? fontPropertiesObject.Text.IndexOf(delimiter, stopIndex + delimiter.Length) : -1;
                    stopIndex = startIndex != -1 ? fontPropertiesObject.Text.IndexOf(delimiter, startIndex + 1) : -1;
                }
            }

            // Tokens come from Text, which still contains the delimiters, and are split on its
            // characters the same way as the other overload.
            tokens = fontPropertiesObject.Text?.Split(delimiter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries) ?? new string[] { };

            if (fontPropertiesObject.Text.StartsWith(delimiter))
            {
                baseValue = 0;
            }

            for (var i = 0; i < tokens.Length; i++)
            {
                if (i % 2 == baseValue)
                {
                    if (fontPropertiesObject.ClickAction != null)
                        stringBuilder.SetSpan(new CustomClickableSpan(fontPropertiesObject.ClickAction), count, count + tokens[i].Length, NoSpanFlags);

                    if (fontPropertiesObject.ClickActions != null &&
                        dynamicClickableSpanCount < fontPropertiesObject.ClickActions.Length)
                    {
                        var clickAction2 = new CustomClickableSpan(fontPropertiesObject.ClickActions[dynamicClickableSpanCount]);
                        stringBuilder.SetSpan(clickAction2, count, count + tokens[i].Length, NoSpanFlags);
                        dynamicClickableSpanCount++;
                    }

                    // Activity assets are preferred; Context is used only when no Activity is
                    // given, so only one typeface span is added.
                    if (fontPropertiesObject.FontName != null && fontPropertiesObject.Activity != null)
                        stringBuilder.SetSpan(new TypefaceSpanWithCustomFont(fontPropertiesObject.FontName, fontPropertiesObject.Activity.Assets), count, count + tokens[i].Length, SpanTypes.ExclusiveExclusive);
                    else
                        if (fontPropertiesObject.FontName != null && fontPropertiesObject.Context != null)
                        stringBuilder.SetSpan(new TypefaceSpanWithCustomFont(fontPropertiesObject.FontName, fontPropertiesObject.Context.Assets), count, count + tokens[i].Length, SpanTypes.ExclusiveExclusive);

                    if (fontPropertiesObject.Underline)
                        stringBuilder.SetSpan(new UnderlineSpan(), count, count + tokens[i].Length, NoSpanFlags);

                    if (fontPropertiesObject.FontSizeDP >= 0)
                        stringBuilder.SetSpan(new AbsoluteSizeSpan(fontPropertiesObject.FontSizeDP, true), count, count + tokens[i].Length, NoSpanFlags);

                    if (fontPropertiesObject.ChangeColour)
                    {
                        var col = new Color(fontPropertiesObject.ColorR, fontPropertiesObject.ColorG, fontPropertiesObject.ColorB, fontPropertiesObject.ColorA);
                        stringBuilder.SetSpan(new ForegroundColorSpan(col), count, count + tokens[i].Length, NoSpanFlags);
                    }

                    // Unlike the other overload, this span needs an explicit positive
                    // ViewTextSize, since no view is available here.
                    if (fontPropertiesObject.VerticalAlignmentTop && fontPropertiesObject.ViewTextSize > 0)
                    {
                        stringBuilder.SetSpan(new CustomVerticalReplacementSpan(fontPropertiesObject.ViewTextSize), count, count + tokens[i].Length, NoSpanFlags);
                    }
                }
                count = count + tokens[i].Length;

            }

            // Copies the builder, with its spans, into a new SpannableString.
            return SpannableString.ValueOf(stringBuilder);
        }


    }
}
