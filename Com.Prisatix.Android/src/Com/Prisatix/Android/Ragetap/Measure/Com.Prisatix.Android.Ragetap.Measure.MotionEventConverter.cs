/*
 * Wraps a Java converter object so managed code can construct it with a float density and call its
 * convertToTapEvent method, which turns an Android MotionEvent and a long timestamp into a
 * TapEventData. Managed calls go through the shared _members table to the Java method. When Java
 * calls the method on an instance whose managed subclass overrides it, control comes back through
 * the cached delegate and n_ConvertToTapEvent into that override.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Ragetap.Measure {
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/measure/MotionEventConverter", DoNotGenerateAcw=true)]
	public partial class MotionEventConverter : global::Java.Lang.Object {

		/// <summary>
		/// One table per type that looks up and caches the Java class and its constructor and
		/// method IDs; every constructor, call and threshold property reads through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/measure/MotionEventConverter", typeof (MotionEventConverter));
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected MotionEventConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(F)V", "")]
		public unsafe MotionEventConverter (float density) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when the Java object exists first and this constructor
			// runs to activate its managed peer; returning then avoids creating a second Java
			// instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (density);
				JniObjectReference o;
				// "(F)V" picks the Java constructor taking one float and returning void. The
				// object is allocated for GetType(), the runtime type, then bound with SetHandle
				// before FinishCreateInstance runs the constructor.
				o = _members.InstanceMethods.StartCreateInstance ("(F)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(F)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_convertToTapEvent_Landroid_view_MotionEvent_J;
		#pragma warning disable 0169
		static Delegate GetConvertToTapEvent_Landroid_view_MotionEvent_JHandler ()
		{
			if (cb_convertToTapEvent_Landroid_view_MotionEvent_J == null)
				cb_convertToTapEvent_Landroid_view_MotionEvent_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_L) n_ConvertToTapEvent_Landroid_view_MotionEvent_J);
			return cb_convertToTapEvent_Landroid_view_MotionEvent_J;
		}

		static IntPtr n_ConvertToTapEvent_Landroid_view_MotionEvent_J (IntPtr jnienv, IntPtr native__this, IntPtr native_e, long timestamp)
		{
			// Both references are borrowed from the JNI call (DoNotTransfer), so the wrappers must
			// not release them; a null event still reaches the override, because the ! does not
			// check it.
			global::Com.Prisatix.Android.Ragetap.Measure.MotionEventConverter __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Measure.MotionEventConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.MotionEvent? e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_e, JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Ragetap.Detection.TapEventData __ret = __this.ConvertToTapEvent (e!, timestamp);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
		#pragma warning restore 0169

		[global::Android.Runtime.Register ("convertToTapEvent", "(Landroid/view/MotionEvent;J)Lcom/prisatix/android/ragetap/detection/TapEventData;", "GetConvertToTapEvent_Landroid_view_MotionEvent_JHandler")]
		public unsafe virtual global::Com.Prisatix.Android.Ragetap.Detection.TapEventData ConvertToTapEvent (global::Android.Views.MotionEvent e, long timestamp)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [1] = new JniArgumentValue (timestamp);
				// If the runtime type is a managed subclass, this calls the Java implementation
				// non-virtually, so an override that calls base does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("convertToTapEvent.(Landroid/view/MotionEvent;J)Lcom/prisatix/android/ragetap/detection/TapEventData;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapEventData> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			// Keeps the event wrapper alive until the Java call returns, so its handle is not
			// released while Java still uses it.
			GC.KeepAlive (e);
			}
		}

	}
}
