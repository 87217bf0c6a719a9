/*
 * Wraps a Java factory that produces key-event and touch-event listeners. It is built from a
 * rage-tap detector and a timeline provider, and it implements IWindowListenerFactory. Managed
 * calls to the two Generate methods invoke the Java methods virtually through _members. The static
 * n_ methods let Java reach overrides in a managed subclass, and the runtime finds them through
 * the handler getters named in the methods' Register attributes. The public constructor creates a
 * new Java instance, while the protected one wraps an existing handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Ragetap.Measure {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.ragetap.measure']/class[@name='TapMonitorFactory']"
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/measure/TapMonitorFactory", DoNotGenerateAcw=true)]
	public class TapMonitorFactory : global::Java.Lang.Object, global::Com.Prisatix.Android.Window.IWindowListenerFactory {

		/// <summary>
		/// Delegate for generateOnKeyEventListener, built on the first request and then cached.
		/// </summary>
		static Delegate? cb_generateOnKeyEventListener;
#pragma warning disable 0169
		static Delegate GetGenerateOnKeyEventListenerHandler ()
		{
			if (cb_generateOnKeyEventListener is null)
				cb_generateOnKeyEventListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GenerateOnKeyEventListener);
			return cb_generateOnKeyEventListener;
		}

		/// <summary>
		/// Resolves the receiver without taking ownership of its reference. It calls the managed
		/// GenerateOnKeyEventListener, which may be an override, and returns the listener as a new
		/// local reference for Java.
		/// </summary>
		static IntPtr n_GenerateOnKeyEventListener (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Measure.TapMonitorFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GenerateOnKeyEventListener ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the touch-listener entry point, created lazily like the one above.
		/// </summary>
		static Delegate? cb_generateOnTouchEventListener_Landroid_view_Window_;
#pragma warning disable 0169
		static Delegate GetGenerateOnTouchEventListener_Landroid_view_Window_Handler ()
		{
			if (cb_generateOnTouchEventListener_Landroid_view_Window_ is null)
				cb_generateOnTouchEventListener_Landroid_view_Window_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GenerateOnTouchEventListener_Landroid_view_Window_);
			return cb_generateOnTouchEventListener_Landroid_view_Window_;
		}

		/// <summary>
		/// Both the receiver and the window come from references owned by the Java caller, so
		/// neither is taken over (DoNotTransfer). The listener is handed back as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GenerateOnTouchEventListener_Landroid_view_Window_ (IntPtr jnienv, IntPtr native__this, IntPtr native_window)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Measure.TapMonitorFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var window = global::Java.Lang.Object.GetObject<global::Android.Views.Window> (native_window, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GenerateOnTouchEventListener (window));
		}
#pragma warning restore 0169

		/// <summary>
		/// Class handle of TapMonitorFactory, taken from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		/// <summary>
		/// Used when the runtime wraps an existing Java factory. The transfer value decides
		/// reference ownership.
		/// </summary>
		protected TapMonitorFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.ragetap.measure']/class[@name='TapMonitorFactory']/constructor[@name='TapMonitorFactory' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.ragetap.detection.RageTapDetector'] and parameter[2][@type='com.prisatix.android.agent.TimeLineProvider']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/prisatix/android/ragetap/detection/RageTapDetector;Lcom/prisatix/android/agent/TimeLineProvider;)V", "")]
		public unsafe TapMonitorFactory (global::Com.Prisatix.Android.Ragetap.Detection.RageTapDetector? detector, global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already bound to this peer, so the
			// constructor returns without creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The detector and the timeline provider are passed in that order. A null argument
				// becomes a null Java reference.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((detector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) detector).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((timeLineProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timeLineProvider).Handle);
				// Creation uses this object's runtime type so that a managed subclass gets its own
				// Java class. SetHandle owns the new local reference before FinishCreateInstance
				// completes construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/ragetap/detection/RageTapDetector;Lcom/prisatix/android/agent/TimeLineProvider;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/ragetap/detection/RageTapDetector;Lcom/prisatix/android/agent/TimeLineProvider;)V", this, __args);
			} finally {
				// Keeps both argument wrappers reachable until creation has finished, so their
				// handles stay valid during the JNI calls.
				global::System.GC.KeepAlive (detector);
				global::System.GC.KeepAlive (timeLineProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.measure']/class[@name='TapMonitorFactory']/method[@name='generateOnKeyEventListener' and count(parameter)=0]"
		[global::Android.Runtime.Register ("generateOnKeyEventListener", "()Lcom/prisatix/android/window/OnKeyEventListener;", "GetGenerateOnKeyEventListenerHandler")]
		public virtual unsafe global::Com.Prisatix.Android.Window.IOnKeyEventListener? GenerateOnKeyEventListener ()
		{
			// Invokes the Java method virtually, with no arguments. The returned local reference
			// is transferred to the listener wrapper, and a null result yields null.
			const string __id = "generateOnKeyEventListener.()Lcom/prisatix/android/window/OnKeyEventListener;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.IOnKeyEventListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.measure']/class[@name='TapMonitorFactory']/method[@name='generateOnTouchEventListener' and count(parameter)=1 and parameter[1][@type='android.view.Window']]"
		[global::Android.Runtime.Register ("generateOnTouchEventListener", "(Landroid/view/Window;)Lcom/prisatix/android/window/OnTouchEventListener;", "GetGenerateOnTouchEventListener_Landroid_view_Window_Handler")]
		public virtual unsafe global::Com.Prisatix.Android.Window.IOnTouchEventListener? GenerateOnTouchEventListener (global::Android.Views.Window? window)
		{
			// The id pairs the method name with its JNI signature, and both must match the Java
			// declaration.
			const string __id = "generateOnTouchEventListener.(Landroid/view/Window;)Lcom/prisatix/android/window/OnTouchEventListener;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null window is passed to Java as a null reference.
				__args [0] = new global::Java.Interop.JniArgumentValue ((window == null) ? IntPtr.Zero : ((global::Java.Lang.Object) window).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.IOnTouchEventListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the call throws, and keeps the window wrapper reachable until the
				// call has returned.
				global::System.GC.KeepAlive (window);
			}
		}

		/// <summary>
		/// Ties the Java class name to TapMonitorFactory. Construction and both Generate methods go
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/measure/TapMonitorFactory", typeof (TapMonitorFactory));
	}
}
