/*
 * Exposes two static Java helpers, both marked obsolete, that turn an Android Display into either
 * a Point of dimensions or a DisplayMetrics. Each call passes the display's JNI handle, or a Java
 * null, invokes the static method through the shared _members table and wraps the local reference
 * that comes back as a managed object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetricsUtility']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetricsUtility", DoNotGenerateAcw=true)]
	public sealed class ScreenMetricsUtility : global::Java.Lang.Object {
		/// <summary>
		/// Peer table keyed by the JNI class name; both static lookups below resolve their ids
		/// against it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetricsUtility", typeof (ScreenMetricsUtility));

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
		/// Being internal and sealed, the class cannot be created or subclassed outside this
		/// assembly, so callers use its static methods.
		/// </summary>
		internal ScreenMetricsUtility (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetricsUtility']/method[@name='getDimensionsFromDisplay' and count(parameter)=1 and parameter[1][@type='android.view.Display']"
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("getDimensionsFromDisplay", "(Landroid/view/Display;)Landroid/graphics/Point;", "")]
		public static unsafe global::Android.Graphics.Point GetDimensionsFromDisplay (global::Android.Views.Display? display)
		{
			// The Register attribute carries an empty handler name because a static method cannot
			// be overridden, so it needs no callback.
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null display is sent as a zero handle, which Java receives as null; how that
				// is handled is decided on the Java side.
				__args [0] = new JniArgumentValue (display == null ? IntPtr.Zero : ((global::Java.Lang.Object) display).Handle);
				// Looks up the static method by name and signature: one Display argument and a
				// Point result.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getDimensionsFromDisplay.(Landroid/view/Display;)Landroid/graphics/Point;", __args);
				// Takes over the returned local reference and wraps it as a managed Point.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed display wrapper reachable until the Java call returns, so the
				// collector cannot finalize it and release its handle during the call.
				GC.KeepAlive (display);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetricsUtility']/method[@name='getDisplayMetricsFromDisplay' and count(parameter)=1 and parameter[1][@type='android.view.Display']"
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("getDisplayMetricsFromDisplay", "(Landroid/view/Display;)Landroid/util/DisplayMetrics;", "")]
		public static unsafe global::Android.Util.DisplayMetrics GetDisplayMetricsFromDisplay (global::Android.Views.Display? display)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// Same null handling as in GetDimensionsFromDisplay.
				__args [0] = new JniArgumentValue (display == null ? IntPtr.Zero : ((global::Java.Lang.Object) display).Handle);
				// The signature takes one Display argument and returns a DisplayMetrics.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getDisplayMetricsFromDisplay.(Landroid/view/Display;)Landroid/util/DisplayMetrics;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Util.DisplayMetrics> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps display alive through the Java call, for the same reason as in the method
				// above.
				GC.KeepAlive (display);
			}
		}

	}
}
