/*
 * Bundle of settings read by TextViewHelpers.ManipulateSpannableString: the source text or
 * spannable, where typefaces are loaded from, and which spans to apply to the delimited parts.
 */
using System;
using Android.App;
using Android.Content;
using Android.Text;
using Next.Droid.Platform.Controls;

namespace Next.Droid.Helpers
{
    public class FontPropertiesObject
    {
        public string Text { get; set; }
        /// <summary>
        /// When set, takes precedence over Text, and ManipulateSpannableString then overwrites Text
        /// with this spannable's string.
        /// </summary>
        public SpannableString SpannableString { get; set; }
        public Activity Activity { get; set; }
        public Context Context { get; set; }
        public string FontName { get; set; }
        public bool Underline { get; set; }
        public bool ChangeColour { get; set; }
        public bool VerticalAlignmentTop { get; set; }
        public int ColorR { get; set; }
        public int ColorG { get; set; }
        public int ColorB { get; set; }
        /// <summary>
        /// Defaults to 255 (opaque), so setting only R, G and B together with ChangeColour gives a
        /// solid colour.
        /// </summary>
        public int ColorA { get; set; } = 255;
        /// <summary>
        /// -1 means no size span is added; only values of 0 or more are applied, in dips.
        /// </summary>
        public int FontSizeDP { get; set; } = -1;
        public Action ClickAction { get; set; }
        public Action[] ClickActions { get; set; }
        /// <summary>
        /// Used only by the top-alignment span, which needs a value above 0, so the -1 default
        /// turns VerticalAlignmentTop off.
        /// </summary>
        public float ViewTextSize { get; set; } = -1;
    }
}
