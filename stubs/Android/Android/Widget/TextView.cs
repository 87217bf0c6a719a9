// Stand-in for Mono.Android's Android.Widget text views: TextView, EditText, Button and compound buttons keep their text, style and state and raise their events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        Java.Lang.ICharSequence text = new Java.Lang.String("");
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string Text { get => text?.ToString() ?? ""; set => TextFormatted = new Java.Lang.String(value ?? ""); }
        public virtual Java.Lang.ICharSequence TextFormatted
        {
            get => text;
            set
            {
                var old = text?.ToString() ?? "";
                var now = value?.ToString() ?? "";
                foreach (var w in watchers.ToArray()) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, now.Length);
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(old), 0, old.Length, now.Length));
                text = value ?? new Java.Lang.String("");
                OnTextChanged(text, 0, old.Length, now.Length);
                foreach (var w in watchers.ToArray()) w.OnTextChanged(text, 0, old.Length, now.Length);
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, now.Length));
                var ed = text as IEditable ?? new SpannableStringBuilder(now);
                foreach (var w in watchers.ToArray()) w.AfterTextChanged(ed);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(ed));
                RequestLayout();
            }
        }
        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;
        public void SetText(int resid) => Text = Resources.GetString(resid);
        public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);
        public void Append(string text) => Text += text;
        public IEditable EditableText => text as IEditable;
        public int Length() => Text.Length;
        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public bool OnEditorAction(ImeAction action)
        {
            var e = new EditorActionEventArgs(true, action, null);
            EditorAction?.Invoke(this, e);
            return EditorAction != null && e.Handled;
        }
        public void OnEditorAction(int actionCode) => OnEditorAction((ImeAction)actionCode);

        public string Hint { get => HintFormatted?.ToString(); set => HintFormatted = value == null ? null : new Java.Lang.String(value); }
        public Java.Lang.ICharSequence HintFormatted { get; set; }
        public ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);
        public int CurrentTextColor => TextColors.DefaultColor;
        public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);
        public void SetTextColor(ColorStateList colors) => TextColors = colors;
        public ColorStateList HintTextColors { get; private set; }
        public void SetHintTextColor(Color color) => HintTextColors = ColorStateList.ValueOf(color);
        public void SetHintTextColor(ColorStateList colors) => HintTextColors = colors;
        public ColorStateList LinkTextColors { get; private set; }
        public virtual float TextSize { get; set; } = 14f * Resources.System.DisplayMetrics.ScaledDensity;
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
        public Typeface Typeface { get; set; } = Typeface.Default;
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public virtual void SetTypeface(Typeface tf) => Typeface = tf;
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public int MaxLines { get; private set; } = int.MaxValue;
        public int MinLines { get; private set; }
        public virtual void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        public void SetSingleLine() => SetSingleLine(true);
        public int MaxEms { get; private set; }
        public void SetMaxEms(int maxEms) => MaxEms = maxEms;
        public int MaxWidth { get; private set; } = int.MaxValue;
        public void SetMaxWidth(int maxPixels) => MaxWidth = maxPixels;
        public void SetMaxHeight(int maxPixels) { }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public int LineCount => Text.Length == 0 ? 0 : Text.Split('\n').Length;
        public int LineHeight => (int)(TextSize * 1.17f);
        public float LineSpacingExtra { get; private set; }
        public float LineSpacingMultiplier { get; private set; } = 1f;
        public void SetLineSpacing(float add, float mult) { LineSpacingExtra = add; LineSpacingMultiplier = mult; }
        public float LetterSpacing { get; set; }
        public bool AllCaps { get; private set; }
        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public ImeAction ImeOptions { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public PaintFlags PaintFlags { get => (PaintFlags)Paint.Flags; set => Paint.Flags = (Paint.PaintFlags)value; }
        public TextPaint Paint { get; } = new TextPaint();
        Layout layout;
        public Layout Layout => layout ??= new Layout();
        public int CompoundPaddingLeft => PaddingLeft;
        public int CompoundPaddingTop => PaddingTop;
        public int CompoundDrawablePadding { get; set; }
        Drawable[] compound = new Drawable[4];
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => compound = new[] { left, top, right, bottom };
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) =>
            compound = new[] { D(left), D(top), D(right), D(bottom) };
        Drawable D(int id) => id == 0 ? null : Resources.GetDrawable(id);
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => compound = new[] { start, top, end, bottom };
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);
        public int TextAppearance { get; private set; }
        public void SetTextAppearance(int resId) => TextAppearance = resId;
        public void SetTextAppearance(Context context, int resId) => TextAppearance = resId;
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        public bool TextIsSelectable { get; set; }
        public void SetAutoSizeTextTypeUniformWithConfiguration(int min, int max, int step, int unit) { }
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        internal void Select(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var lines = Math.Min(Math.Max(LineCount, MinLines), MaxLines);
            var longest = 0;
            foreach (var l in Text.Split('\n')) longest = Math.Max(longest, l.Length);
            Paint.TextSize = TextSize;
            SetMeasuredDimension(ResolveSize(Math.Max(MinimumWidth, (int)Paint.MeasureText(new string('x', longest)) + PaddingLeft + PaddingRight), widthMeasureSpec),
                ResolveSize(Math.Max(MinimumHeight, lines * LineHeight + PaddingTop + PaddingBottom), heightMeasureSpec));
        }

        public enum BufferType { Normal, Spannable, Editable }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32 }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; FocusableInTouchMode = true; TextFormatted = new SpannableStringBuilder(""); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; FocusableInTouchMode = true; TextFormatted = new SpannableStringBuilder(""); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override string Text { get => base.Text; set => TextFormatted = new SpannableStringBuilder(value ?? ""); }
        public void SetSelection(int index) => Select(index, index);
        public void SetSelection(int start, int stop) => Select(start, stop);
        public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
        {
            if (outAttrs != null) { outAttrs.ImeOptions = ImeOptions; outAttrs.InputType = InputType; }
            return new EditableConnection(this);
        }
        sealed class EditableConnection : Java.Lang.Object, IInputConnection
        {
            readonly EditText t;
            public EditableConnection(EditText t) { this.t = t; }
            public bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition)
            {
                int s = Math.Min(t.SelectionStart, t.SelectionEnd), e = Math.Max(t.SelectionStart, t.SelectionEnd);
                t.Text = t.Text.Substring(0, s) + text + t.Text.Substring(e);
                t.SetSelection(s + text.Length());
                return true;
            }
            public bool DeleteSurroundingText(int before, int after)
            {
                int c = t.SelectionStart, s = Math.Max(0, c - before), e = Math.Min(t.Text.Length, c + after);
                t.Text = t.Text.Remove(s, e - s);
                t.SetSelection(s);
                return true;
            }
            public bool SendKeyEvent(KeyEvent e)
            {
                if (e.Action != KeyEventActions.Down) return true;
                if (e.KeyCode == Keycode.Del) return t.SelectionStart > 0 && DeleteSurroundingText(1, 0);
                if (e.KeyCode == Keycode.Enter) return t.OnEditorAction(t.ImeOptions == ImeAction.Unspecified ? ImeAction.Done : t.ImeOptions);
                return false;
            }
        }
        public string Error { get; set; }
    }


    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        bool isChecked;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public Drawable ButtonDrawable { get; set; }
        public void SetButtonDrawable(int resid) => ButtonDrawable = resid == 0 ? null : Resources.GetDrawable(resid);
        public void SetButtonDrawable(Drawable d) => ButtonDrawable = d;
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public interface ICheckable : IJavaObject
    {
        bool Checked { get; set; }
        void Toggle();
    }


    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }



}
