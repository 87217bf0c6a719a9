/*
 * Wraps a Java object that holds one tap: an x and y position as floats and two long time values,
 * timestamp and event time. The constructor passes the four values to the Java constructor with
 * signature (FFJJ)V, and each getter reads its value back from the Java object on every access, so
 * nothing is stored on the managed side. Each getter also has a static n_ callback and a cached
 * delegate, so a managed subclass that overrides it can answer calls made from Java.
 */
using Android.Runtime;
using Java.Interop;

using System;


namespace Com.Prisatix.Android.Ragetap.Detection {
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/detection/TapEventData", DoNotGenerateAcw=true)]
	public class TapEventData : Java.Lang.Object
	{
		/// <summary>
		/// Per-type cache of the Java class and method IDs, used by the constructor and every
		/// getter.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/detection/TapEventData", typeof (TapEventData));

		internal static IntPtr class_ref { get { return _members.JniPeerType.PeerReference.Handle; } }
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether the reference is taken over.
		/// </summary>
		protected TapEventData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Created on first request and reused afterwards.
		/// </summary>
		static Delegate? cb_getEventTime;
#pragma warning disable 0169
		static Delegate GetGetEventTimeHandler ()
		{
			if (cb_getEventTime == null)
				cb_getEventTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetEventTime);
			return cb_getEventTime;
		}

		/// <summary>
		/// Called from Java when EventTime is overridden in managed code; the handle is borrowed,
		/// not taken over.
		/// </summary>
		static long n_GetEventTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Ragetap.Detection.TapEventData?> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EventTime;
		}
#pragma warning restore 0169

		public virtual unsafe long EventTime {
			[Register ("getEventTime", "()J", "GetGetEventTimeHandler")]
			get {
				const string __id = "getEventTime.()J";
				
				try {
					// The Int64 call matches the J return type; the value is read through JNI on
					// every access.
					return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate? cb_getTimestamp;
#pragma warning disable 0169
		static Delegate GetGetTimestampHandler ()
		{
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetTimestamp);
			return cb_getTimestamp;
		}

		static long n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Ragetap.Detection.TapEventData?> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Timestamp;
		}
#pragma warning restore 0169

		public virtual unsafe long Timestamp {
			[Register ("getTimestamp", "()J", "GetGetTimestampHandler")]
			get {
				const string __id = "getTimestamp.()J";
				
				try {
					// Like EventTime, this is read from the Java object each time and not cached.
					return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate? cb_getX;
#pragma warning disable 0169
		static Delegate GetGetXHandler ()
		{
			if (cb_getX == null)
				cb_getX = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetX);
			return cb_getX;
		}

		/// <summary>
		/// Java-to-managed path for getX, returning the float as a JNI float.
		/// </summary>
		static float n_GetX (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Ragetap.Detection.TapEventData?> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetX ();
		}
#pragma warning restore 0169

		[Register ("getX", "()F", "GetGetXHandler")]
		public virtual unsafe float GetX ()
		{
			const string __id = "getX.()F";
			
			try {
				// The Single call matches the F return type in the signature.
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_getY;
#pragma warning disable 0169
		static Delegate GetGetYHandler ()
		{
			if (cb_getY == null)
				cb_getY = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetY);
			return cb_getY;
		}

		static float n_GetY (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Ragetap.Detection.TapEventData?> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetY ();
		}
#pragma warning restore 0169

		[Register ("getY", "()F", "GetGetYHandler")]
		public virtual unsafe float GetY ()
		{
			const string __id = "getY.()F";
			
			try {
				// Same pattern as GetX, for the y position.
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			} finally {
			}
		}

		[Register (".ctor", "(FFJJ)V", "")]
		public unsafe TapEventData (float x, float y, long timestamp, long eventTime) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When Java already created this object for a managed subclass, the handle is set and
			// no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Arguments follow the (FFJJ)V order: x, y, then timestamp, then eventTime;
				// swapping the two longs would still compile but store them the wrong way round in
				// Java.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				__args [2] = new JniArgumentValue (timestamp);
				__args [3] = new JniArgumentValue (eventTime);
				// StartCreateInstance creates the Java object for the runtime type, SetHandle
				// takes over its local reference, and FinishCreateInstance then completes
				// construction with the same arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(FFJJ)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(FFJJ)V", this, __args);
			} finally {
			}
		}
	}
}
