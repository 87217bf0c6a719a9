/*
 * Maps one Java class to a sealed managed wrapper that exposes no Java members, only the identity
 * data the binding runtime needs to wrap its instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Compose.Slider
{
    [Register("com/prisatix/android/compose/slider/SliderRememberKt", DoNotGenerateAcw = true)]
    public sealed class SliderRememberKt : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/compose/slider/SliderRememberKt", typeof(SliderRememberKt));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Only the runtime wraps an existing Java reference through this constructor; managed code
        /// has no way to create instances.
        /// </summary>
        internal SliderRememberKt(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
