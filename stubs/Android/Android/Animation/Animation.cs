// Stand-in for Mono.Android's Android.Animation: animators that run to their end value at once (no frame clock here) and raise their update/start/end callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Runtime;

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject { float GetInterpolation(float input); }

    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();
        public virtual long Duration { get; set; } = 300;
        public virtual long StartDelay { get; set; }
        public virtual ITimeInterpolator Interpolator { get; set; }
        public bool IsRunning { get; protected set; }
        public bool IsStarted { get; protected set; }
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        public void SetInterpolator(ITimeInterpolator value) => Interpolator = value;
        public void SetTarget(Java.Lang.Object target) => Target = target;
        public Java.Lang.Object Target { get; protected set; }
        public void AddListener(IAnimatorListener listener) => listeners.Add(listener);
        public void RemoveListener(IAnimatorListener listener) => listeners.Remove(listener);
        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;
        public event EventHandler AnimationRepeat;
        bool cancelled;
        public virtual void Start()
        {
            cancelled = false;
            IsStarted = IsRunning = true;
            foreach (var l in listeners.ToArray()) l.OnAnimationStart(this);
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Run();
            if (cancelled) return;
            IsStarted = IsRunning = false;
            foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }
        protected abstract void Run();
        public virtual void Cancel()
        {
            if (!IsRunning) return;
            cancelled = true; IsStarted = IsRunning = false;
            foreach (var l in listeners.ToArray()) l.OnAnimationCancel(this);
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }
        public virtual void End() { }

        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationStart(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationCancel(Animator animation);
            void OnAnimationRepeat(Animator animation);
        }
    }

    public abstract class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        public virtual void OnAnimationStart(Animator animation) { }
        public virtual void OnAnimationEnd(Animator animation) { }
        public virtual void OnAnimationCancel(Animator animation) { }
        public virtual void OnAnimationRepeat(Animator animation) { }
    }

    public class ValueAnimator : Animator
    {
        readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();
        protected float[] floats;
        protected int[] ints;
        public const int Infinite = -1;
        public int RepeatCount { get; set; }
        public ValueAnimatorRepeatMode RepeatMode { get; set; } = ValueAnimatorRepeatMode.Restart;
        public Java.Lang.Object AnimatedValue { get; private set; }
        public float AnimatedFraction { get; private set; }
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { floats = values };
        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { ints = values };
        public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        public void AddUpdateListener(IAnimatorUpdateListener listener) => updateListeners.Add(listener);
        public event EventHandler<AnimatorUpdateEventArgs> Update;
        protected override void Run()
        {
            AnimatedFraction = 1f;
            AnimatedValue = floats != null && floats.Length > 0 ? new Java.Lang.Float(floats[floats.Length - 1]) : ints != null && ints.Length > 0 ? (Java.Lang.Object)new Java.Lang.Integer(ints[ints.Length - 1]) : null;
            Apply(AnimatedValue);
            foreach (var l in updateListeners.ToArray()) l.OnAnimationUpdate(this);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }
        protected virtual void Apply(Java.Lang.Object value) { }
        public interface IAnimatorUpdateListener : IJavaObject { void OnAnimationUpdate(ValueAnimator animation); }
        public class AnimatorUpdateEventArgs : EventArgs { public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; } public ValueAnimator Animation { get; } }
    }

    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public sealed class ObjectAnimator : ValueAnimator
    {
        string property;
        public string PropertyName => property;
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) => new ObjectAnimator { Target = target, property = propertyName, floats = values };
        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) => new ObjectAnimator { Target = target, property = propertyName, ints = values };
        public new ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }
        protected override void Apply(Java.Lang.Object value)
        {
            var p = Target?.GetType().GetProperty(char.ToUpperInvariant(property[0]) + property.Substring(1), BindingFlags.Public | BindingFlags.Instance);
            if (p == null || !p.CanWrite || value == null) return;
            p.SetValue(Target, value is Java.Lang.Float f ? (object)f.FloatValue() : ((Java.Lang.Integer)value).IntValue());
        }
    }

    public sealed class AnimatorSet : Animator
    {
        readonly List<Animator> children = new List<Animator>();
        public Builder Play(Animator anim) { children.Add(anim); return new Builder(this); }
        public new AnimatorSet SetDuration(long duration) { Duration = duration; foreach (var c in children) c.Duration = duration; return this; }
        protected override void Run() { foreach (var c in children) c.Start(); }
        public class Builder : Java.Lang.Object
        {
            readonly AnimatorSet set;
            internal Builder(AnimatorSet set) { this.set = set; }
            public Builder With(Animator anim) { set.children.Add(anim); return this; }
            public Builder Before(Animator anim) { set.children.Add(anim); return this; }
            public Builder After(Animator anim) { set.children.Insert(0, anim); return this; }
            public Builder After(long delay) => this;
        }
    }

}

namespace Java.Lang
{
    public sealed class Float : Object
    {
        readonly float v;
        public Float(float value) { v = value; }
        public float FloatValue() => v;
        public override string ToString() => v.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public static explicit operator float(Float f) => f.v;
    }
}
