// Stand-in for Mono.Android's Android.Text: spannable strings that keep their spans, HTML to spans, text watchers, input types, spans and movement methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

namespace Android.Text
{
    [Flags] public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34, Composing = 256, Paragraph = 51, PointMark = 18, MarkPoint = 33 }
    [Flags] public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, NumberFlagSigned = 4096, NumberFlagDecimal = 8192, TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768, TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288, TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationPersonName = 96, TextVariationPostalAddress = 112, TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextVariationWebEditText = 160, NumberVariationPassword = 16 }
    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public interface ISpanned : Java.Lang.ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
        SpanTypes GetSpanFlags(Java.Lang.Object tag);
        int NextSpanTransition(int start, int limit, Java.Lang.Class type);
    }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); void RemoveSpan(Java.Lang.Object what); }
    public interface IEditable : ISpannable { IEditable Append(string text); IEditable Insert(int where, string text); IEditable Delete(int st, int en); IEditable Replace(int st, int en, string text); void Clear(); }


    public class SpannableString : Java.Lang.Object, ISpannable
    {
        protected StringBuilder text;
        protected readonly List<(Java.Lang.Object what, int start, int end, SpanTypes flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();
        public SpannableString(string source) { text = new StringBuilder(source ?? ""); }
        public SpannableString(Java.Lang.ICharSequence source) : this(source?.ToString())
        {
            if (source is ISpanned sp) foreach (var o in sp.GetSpans(0, sp.Length(), null)) spans.Add((o, sp.GetSpanStart(o), sp.GetSpanEnd(o), sp.GetSpanFlags(o)));
        }
        public static SpannableString ValueOf(Java.Lang.ICharSequence source) => source as SpannableString ?? new SpannableString(source);
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end)
        {
            var r = new SpannableString(text.ToString(start, end - start));
            foreach (var s in spans) if (s.end > start && s.start < end) r.spans.Add((s.what, Math.Max(0, s.start - start), Math.Min(end, s.end) - start, s.flags));
            return r;
        }
        public override string ToString() => text.ToString();
        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end) throw new Java.Lang.IndexOutOfBoundsException("setSpan (" + start + " ... " + end + ") ends beyond length " + text.Length);
            RemoveSpan(what);
            spans.Add((what, start, end, flags));
        }
        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => s.what == what);
        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type) =>
            spans.Where(s => s.end >= start && s.start <= end && (type == null || type.Type.IsInstanceOfType(s.what))).Select(s => s.what).ToArray();
        public int GetSpanStart(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.what == tag) is var s && s.what != null ? s.start : -1;
        public int GetSpanEnd(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.what == tag) is var s && s.what != null ? s.end : -1;
        public SpanTypes GetSpanFlags(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.what == tag).flags;
        public int NextSpanTransition(int start, int limit, Java.Lang.Class type) =>
            spans.Where(s => type == null || type.Type.IsInstanceOfType(s.what)).SelectMany(s => new[] { s.start, s.end }).Where(p => p > start && p < limit).DefaultIfEmpty(limit).Min();
    }


    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder(Java.Lang.ICharSequence text) : base(text) { }
        public SpannableStringBuilder Append(Java.Lang.ICharSequence t)
        {
            int at = text.Length;
            text.Append(t?.ToString());
            if (t is ISpanned sp) foreach (var o in sp.GetSpans(0, sp.Length(), null)) spans.Add((o, sp.GetSpanStart(o) + at, sp.GetSpanEnd(o) + at, sp.GetSpanFlags(o)));
            return this;
        }
        public SpannableStringBuilder Append(string t) { text.Append(t); return this; }
        public SpannableStringBuilder Append(string t, Java.Lang.Object what, SpanTypes flags) { int at = text.Length; text.Append(t); SetSpan(what, at, text.Length, flags); return this; }
        IEditable IEditable.Append(string t) => Append(t);
        public IEditable Insert(int where, string t) => Replace(where, where, t);
        public IEditable Delete(int st, int en) => Replace(st, en, "");
        public IEditable Replace(int st, int en, string t)
        {
            text.Remove(st, en - st).Insert(st, t ?? "");
            int d = (t?.Length ?? 0) - (en - st);
            for (int i = 0; i < spans.Count; i++)
            {
                var s = spans[i];
                spans[i] = (s.what, s.start >= en ? s.start + d : Math.Min(s.start, st + (t?.Length ?? 0)), s.end >= en ? s.end + d : Math.Min(s.end, st + (t?.Length ?? 0)), s.flags);
            }
            return this;
        }
        public void Clear() { text.Clear(); spans.Clear(); }
    }

    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var b = new SpannableStringBuilder();
            var open = new Stack<(string tag, int at, string href)>();
            foreach (Match m in Regex.Matches(source ?? "", @"<(/?)([a-zA-Z0-9]+)([^>]*)>|([^<]+)"))
            {
                if (m.Groups[4].Success) { b.Append(Regex.Replace(WebUtility.HtmlDecode(m.Groups[4].Value), @"\s+", " ")); continue; }
                var tag = m.Groups[2].Value.ToLowerInvariant();
                if (tag == "br") { b.Append("\n"); continue; }
                if (m.Groups[1].Value == "")
                {
                    if ((tag == "p" || tag == "div" || tag == "li" || tag.Length == 2 && tag[0] == 'h' && char.IsDigit(tag[1])) && b.Length() > 0 && !b.ToString().EndsWith("\n")) b.Append("\n");
                    if (tag == "li") b.Append("• ");
                    var href = Regex.Match(m.Groups[3].Value, "href\\s*=\\s*[\"']([^\"']*)").Groups[1].Value;
                    if (!m.Groups[3].Value.TrimEnd().EndsWith("/")) open.Push((tag, b.Length(), href));
                    continue;
                }
                while (open.Count > 0)
                {
                    var (t, at, href) = open.Pop();
                    Java.Lang.Object span = t switch
                    {
                        "b" or "strong" => new StyleSpan(TypefaceStyle.Bold),
                        "i" or "em" => new StyleSpan(TypefaceStyle.Italic),
                        "u" => new UnderlineSpan(),
                        "a" => new URLSpan(href),
                        _ => null,
                    };
                    if (span != null && b.Length() > at) b.SetSpan(span, at, b.Length(), SpanTypes.ExclusiveExclusive);
                    if (t == "p" || t == "div" || t.Length == 2 && t[0] == 'h' && char.IsDigit(t[1])) b.Append("\n");
                    if (t == tag) break;
                }
            }
            return b;
        }
        public static string EscapeHtml(Java.Lang.ICharSequence text) => WebUtility.HtmlEncode(text?.ToString());
    }

    public static class TextUtils
    {
        public enum TruncateAt { Start, Middle, End, Marquee, EndSmall }
        public static bool IsEmpty(string s) => string.IsNullOrEmpty(s);
        public static bool IsEmpty(Java.Lang.ICharSequence s) => s == null || s.Length() == 0;
        public static string Join(string delimiter, IEnumerable<object> tokens) => string.Join(delimiter, tokens);
        public static bool Equals(string a, string b) => a == b;
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }


    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) : base(flags) { }
        public int LinkColor { get; set; }
        public float Density { get; set; } = 3f;
        public int[] DrawableState { get; set; }
    }

    public class Layout : Java.Lang.Object
    {
        public void Draw(Canvas c) { }
        public int LineCount => 0;
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        protected CharacterStyle() { }
        protected CharacterStyle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void UpdateDrawState(TextPaint tp) { }
    }
    public abstract class MetricAffectingSpan : CharacterStyle
    {
        protected MetricAffectingSpan() { }
        protected MetricAffectingSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void UpdateMeasureState(TextPaint textPaint) { }
    }
    public abstract class ReplacementSpan : MetricAffectingSpan
    {
        protected ReplacementSpan() { }
        protected ReplacementSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int GetSize(Paint paint, Java.Lang.ICharSequence text, int start, int end, Paint.FontMetricsInt fm);
        public abstract void Draw(Canvas canvas, Java.Lang.ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint);
    }
    public abstract class ClickableSpan : CharacterStyle
    {
        protected ClickableSpan() { }
        protected ClickableSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract void OnClick(View widget);
        public override void UpdateDrawState(TextPaint ds) { ds.Color = new Color(ds.LinkColor); ds.UnderlineText = true; }
    }
    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
        public override void OnClick(View widget) => widget.Context.StartActivity(new Content.Intent(Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }
    public class LeadingMarginSpanStandard : Java.Lang.Object
    {
        public LeadingMarginSpanStandard(int every) : this(every, every) { }
        public LeadingMarginSpanStandard(int first, int rest) { First = first; Rest = rest; }
        public int First { get; }
        public int Rest { get; }
    }
    public class ForegroundColorSpan : CharacterStyle { public ForegroundColorSpan(Color color) { ForegroundColor = color.ToArgb(); } public ForegroundColorSpan(int color) { ForegroundColor = color; } public int ForegroundColor { get; } }
    public class UnderlineSpan : CharacterStyle { }
    public class StyleSpan : MetricAffectingSpan { public StyleSpan(TypefaceStyle style) { Style = style; } public TypefaceStyle Style { get; } }
    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }
        public TypefaceSpan(Typeface typeface) { Typeface = typeface; }
        public string Family { get; }
        public Typeface Typeface { get; }
    }
    public class AbsoluteSizeSpan : MetricAffectingSpan
    {
        public AbsoluteSizeSpan(int size) { Size = size; }
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }
        public int Size { get; }
        public bool Dip { get; }
    }
    public class RelativeSizeSpan : MetricAffectingSpan { public RelativeSizeSpan(float proportion) { SizeChange = proportion; } public float SizeChange { get; } }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static LinkMovementMethod Instance { get; } = new LinkMovementMethod();
        public static IMovementMethod GetInstance() => Instance;
    }
}
