/*
 * Wraps a Java touch listener built from a rage-tap detector, a MotionEventConverter and an
 * optional timeline provider. It implements IOnTouchEventListener by forwarding each MotionEvent
 * to the Java onTouchEvent method. Construction passes the three objects' handles to the Java
 * constructor. Calls from Java into a managed override of onTouchEvent arrive through the cached
 * delegate and n_OnTouchEvent.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Ragetap.Measure {
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/measure/TapMonitor", DoNotGenerateAcw=true)]
	public partial class TapMonitor : global::Java.Lang.Object, global::Com.Prisatix.Android.Window.IOnTouchEventListener {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/measure/TapMonitor", typeof (TapMonitor));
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

		protected TapMonitor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lcom/prisatix/android/ragetap/detection/RageTapDetector;Lcom/prisatix/android/ragetap/measure/MotionEventConverter;Lcom/prisatix/android/agent/TimeLineProvider;)V", "")]
		public unsafe TapMonitor (global::Com.Prisatix.Android.Ragetap.Detection.RageTapDetector detector, global::Com.Prisatix.Android.Ragetap.Measure.MotionEventConverter converter, global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the Java object already exists, as in the converter's
			// constructor, so only one Java instance backs this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Each null argument is passed as a zero handle. Only timeLineProvider is declared
				// nullable, but detector and converter get the same check.
				__args [0] = new JniArgumentValue (detector == null ? IntPtr.Zero : ((global::Java.Lang.Object) detector).Handle);
				__args [1] = new JniArgumentValue (converter == null ? IntPtr.Zero : ((global::Java.Lang.Object) converter).Handle);
				__args [2] = new JniArgumentValue (timeLineProvider == null ? IntPtr.Zero : ((global::Prisatix.Xamarin.Binding.Android.TimeLineProvider) timeLineProvider).Handle);
				JniObjectReference o;
				// The descriptor lists the Java parameter types in call order: RageTapDetector,
				// MotionEventConverter, TimeLineProvider, then V for a void return. The three
				// __args slots must follow that same order.
				o = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/ragetap/detection/RageTapDetector;Lcom/prisatix/android/ragetap/measure/MotionEventConverter;Lcom/prisatix/android/agent/TimeLineProvider;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/ragetap/detection/RageTapDetector;Lcom/prisatix/android/ragetap/measure/MotionEventConverter;Lcom/prisatix/android/agent/TimeLineProvider;)V", this, __args);
			} finally {
			// The three wrappers stay reachable until the Java constructor has returned, so none
			// of their handles is freed while Java reads them.
			GC.KeepAlive (detector);
			GC.KeepAlive (converter);
			GC.KeepAlive (timeLineProvider);
			}
		}

		static Delegate cb_onTouchEvent_Landroid_view_MotionEvent_;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the marshalling delegate once on first request and then returns the cached
		/// instance. The Register attribute on OnTouchEvent names this method so the runtime can
		/// bind it when a subclass overrides onTouchEvent.
		/// </summary>
		static Delegate GetOnTouchEvent_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_onTouchEvent_Landroid_view_MotionEvent_ == null)
				cb_onTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTouchEvent_Landroid_view_MotionEvent_);
			return cb_onTouchEvent_Landroid_view_MotionEvent_;
		}

		static void n_OnTouchEvent_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_motionEvent)
		{
			global::Com.Prisatix.Android.Ragetap.Measure.TapMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Measure.TapMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The event reference belongs to the JNI frame, so it is wrapped without taking
			// ownership, and it may be null.
			global::Android.Views.MotionEvent? motionEvent = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_motionEvent, JniHandleOwnership.DoNotTransfer);
			__this.OnTouchEvent (motionEvent);
		}
		#pragma warning restore 0169

		[global::Android.Runtime.Register ("onTouchEvent", "(Landroid/view/MotionEvent;)V", "GetOnTouchEvent_Landroid_view_MotionEvent_Handler")]
		public unsafe virtual void OnTouchEvent (global::Android.Views.MotionEvent? motionEvent)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (motionEvent == null ? IntPtr.Zero : ((global::Java.Lang.Object) motionEvent).Handle);
				// The call has no result, so nothing is unwrapped. As with the converter, a
				// managed subclass reaches the Java implementation non-virtually.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onTouchEvent.(Landroid/view/MotionEvent;)V", this, __args);
			} finally {
				GC.KeepAlive (motionEvent);
			}
		}

	}
}
