// Stand-in for Mono.Android's Android.Views.Animations: view animations that apply their end state at once and raise start/end through the UI queue; interpolators.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Views.Animations
{
    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }
    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public interface IInterpolator : Android.Animation.ITimeInterpolator { }

    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator { public abstract float GetInterpolation(float input); }
    public class LinearInterpolator : BaseInterpolator { public LinearInterpolator() { } public LinearInterpolator(Context c, Android.Util.IAttributeSet a) { } public override float GetInterpolation(float t) => t; }
    public class AccelerateInterpolator : BaseInterpolator { readonly float f; public AccelerateInterpolator() : this(1f) { } public AccelerateInterpolator(float factor) { f = factor; } public override float GetInterpolation(float t) => (float)Math.Pow(t, 2 * f); }
    public class AccelerateDecelerateInterpolator : BaseInterpolator { public override float GetInterpolation(float t) => (float)(Math.Cos((t + 1) * Math.PI) / 2 + 0.5); }

    public class Transformation : Java.Lang.Object
    {
        public float Alpha { get; set; } = 1f;
        public Android.Graphics.Matrix Matrix { get; } = new Android.Graphics.Matrix();
    }

    public class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;
        IAnimationListener listener;
        public Animation() { }
        public Animation(Context context, Android.Util.IAttributeSet attrs) { }
        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual long Duration { get; set; }
        public bool FillAfter { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;
        public IInterpolator Interpolator { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }
        public int ResourceId { get; internal set; }
        public void SetInterpolator(Context context, int resID) => Interpolator = new AccelerateDecelerateInterpolator();
        public void SetAnimationListener(IAnimationListener listener) => this.listener = listener;
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { }
        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
        public void Start() { }
        public void Reset() { HasStarted = HasEnded = false; }
        internal virtual void Apply(View view) { }
        internal void Run(View view)
        {
            view.Post(() =>
            {
                if (HasEnded) return;
                HasStarted = true;
                listener?.OnAnimationStart(this);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                if (RepeatCount == Infinite) return;
                Initialize(view.Width, view.Height, (view.Parent as View)?.Width ?? 0, (view.Parent as View)?.Height ?? 0);
                ApplyTransformation(1f, new Transformation());
                if (FillAfter) Apply(view);
                End();
            });
        }
        void End() { if (HasEnded) return; HasEnded = true; listener?.OnAnimationEnd(this); AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this)); }
        public virtual void Cancel() { if (HasStarted) End(); else HasEnded = true; }

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationStart(Animation animation);
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
        }
        public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }

    public class AlphaAnimation : Animation
    {
        readonly float to;
        public AlphaAnimation(float fromAlpha, float toAlpha) { to = toAlpha; }
        internal override void Apply(View view) => view.Alpha = to;
    }

    public class TranslateAnimation : Animation
    {
        readonly float toX, toY;
        readonly Dimension tx = Dimension.Absolute, ty = Dimension.Absolute;
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { toX = toXDelta; toY = toYDelta; }
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { toX = toXValue; toY = toYValue; tx = toXType; ty = toYType; }
        internal override void Apply(View view)
        {
            view.TranslationX = tx == Dimension.Absolute ? toX : toX * (tx == Dimension.RelativeToSelf ? view.Width : (view.Parent as View)?.Width ?? 0);
            view.TranslationY = ty == Dimension.Absolute ? toY : toY * (ty == Dimension.RelativeToSelf ? view.Height : (view.Parent as View)?.Height ?? 0);
        }
    }


    public class RotateAnimation : Animation
    {
        readonly float to;
        public RotateAnimation(float fromDegrees, float toDegrees) { to = toDegrees; }
        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY) : this(fromDegrees, toDegrees) { }
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) : this(fromDegrees, toDegrees) { }
        internal override void Apply(View view) => view.Rotation = to;
    }

    public class AnimationSet : Animation
    {
        readonly List<Animation> animations = new List<Animation>();
        public AnimationSet(bool shareInterpolator) { }
        public IList<Animation> Animations => animations;
        public void AddAnimation(Animation a) => animations.Add(a);
        public override long Duration { get => base.Duration; set { base.Duration = value; foreach (var a in animations) a.Duration = value; } }
        internal override void Apply(View view) { foreach (var a in animations) a.Apply(view); }
    }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id)
        {
            Animation a = id == Android.Resource.Animation.FadeIn ? new AlphaAnimation(0, 1) : id == Android.Resource.Animation.FadeOut ? new AlphaAnimation(1, 0) : new Animation();
            a.ResourceId = id;
            a.Duration = 300;
            return a;
        }
    }
}
