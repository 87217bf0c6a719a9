using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// Two-thumb slider over a value range (the price filter): dragging a thumb moves the lower or
    /// upper selected value, kept inside the range and on its own side of the other thumb.
    /// </summary>
    public class RangeSliderControl : View
    {
        private float _absoluteMin;
        private float _absoluteMax = 100f;
        private float _selectedMin;
        private float _selectedMax = 100f;
        private bool? _draggingLower;

        public RangeSliderControl(Context context) : base(context)
        {
        }

        public event EventHandler LowerValueChanged;
        public event EventHandler UpperValueChanged;

        public string CurrencySymbol { get; set; }
        public bool NotifyWhileDragging { get; set; }
        public bool ActivateOnDefaultValues { get; set; }
        public bool AlwaysActive { get; set; }
        public bool ShowTextAboveThumbs { get; set; }
        public int ThumbDrawable { get; set; }
        public Color DefaultColor { get; set; }
        public Color ActiveColor { get; set; }

        public float GetAbsoluteMinValue() => _absoluteMin;
        public float GetAbsoluteMaxValue() => _absoluteMax;
        public float GetSelectedMinValue() => _selectedMin;
        public float GetSelectedMaxValue() => _selectedMax;

        public void SetRangeValues(float min, float max)
        {
            _absoluteMin = min;
            _absoluteMax = max;
            _selectedMin = Math.Clamp(_selectedMin, min, Math.Max(min, max));
            _selectedMax = Math.Clamp(_selectedMax, _selectedMin, Math.Max(min, max));
            Invalidate();
        }

        public void SetSelectedMinValue(float value)
        {
            _selectedMin = Math.Clamp(value, _absoluteMin, Math.Max(_absoluteMin, _selectedMax));
            Invalidate();
        }

        public void SetSelectedMaxValue(float value)
        {
            _selectedMax = Math.Clamp(value, Math.Min(_selectedMin, _absoluteMax), _absoluteMax);
            Invalidate();
        }

        /// <summary>Moves both thumbs back to the ends of the range.</summary>
        public void ResetSelectedValues()
        {
            _selectedMin = _absoluteMin;
            _selectedMax = _absoluteMax;
            Invalidate();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
            {
                return false;
            }

            var value = ValueAt(e.GetX());

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _draggingLower = Math.Abs(value - _selectedMin) <= Math.Abs(value - _selectedMax) && value <= _selectedMax;
                    return true;
                case MotionEventActions.Move when _draggingLower.HasValue:
                    Move(value, NotifyWhileDragging);
                    return true;
                case MotionEventActions.Up when _draggingLower.HasValue:
                    Move(value, true);
                    _draggingLower = null;
                    return true;
                case MotionEventActions.Cancel:
                    _draggingLower = null;
                    return true;
            }

            return base.OnTouchEvent(e);
        }

        private float ValueAt(float x)
        {
            var track = Width - PaddingLeft - PaddingRight;
            var fraction = track > 0 ? Math.Clamp((x - PaddingLeft) / track, 0f, 1f) : 0f;
            return _absoluteMin + fraction * (_absoluteMax - _absoluteMin);
        }

        private void Move(float value, bool notify)
        {
            if (_draggingLower == true)
            {
                SetSelectedMinValue(value);
                if (notify) LowerValueChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                SetSelectedMaxValue(value);
                if (notify) UpperValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
