/*
 * Provides a layout that runs a callback on its first touch only, and a static class that creates
 * an instance of every PlatformEffect type in its own assembly and holds the instances in a static
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using Android.Views;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Platform.Controls
{
    public class TouchView : RelativeLayout
    {
        private Action _viewTouched;

        public TouchView(Action viewTouched, Context context) : base(context)
        {
            _viewTouched = viewTouched;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            _viewTouched?.Invoke();
            // Clearing the field makes the callback one-shot, so later touches go only to the base
            // handling.
            _viewTouched = null;
            return base.OnTouchEvent(e);
        }
    }
}
namespace AlmeTix.Android
{
    [global::Android.Runtime.Preserve(AllMembers = true)]
    public static class EffectsLinkerFix
    {
        static List<PlatformEffect> allEffects = new List<PlatformEffect>();

        public static void Init()
        {
            // Each matching type is built through its parameterless constructor, and the whole
            // list replaces the previous one.
            allEffects = typeof(EffectsLinkerFix).Assembly.GetTypes().Where(t => typeof(PlatformEffect).IsAssignableFrom(t)).Select(t => (PlatformEffect)Activator.CreateInstance(t)).ToList();
        }
    }
}
