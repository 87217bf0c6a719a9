/*
 * Wraps the Java class RageTapRules, which is built from a RageTapConfiguration, and exposes its
 * five boolean checks on taps. One check takes a single TapData, two compare a previous and a next
 * TapData, one compares a TapData with a long timestamp, and one takes a tap count. Each check
 * calls the Java method of the same name through InvokeVirtualBooleanMethod and returns that
 * result unchanged, so the wrapper itself makes no rule decisions. The two
 * ExceedsTimespanDifference overloads differ only in their JNI descriptors, so each one has its
 * own cached delegate and its own n_ callback. Calls coming from Java unwrap the handles, call the
 * virtual method and return its bool to Java.
 */
using System;
using Android.Runtime;
using Prisatix.Xamarin.Binding.Android;
using Java.Interop;
using Java.Lang;
using Java.Util;
using Java.Util.Concurrent;
using Com.Prisatix.Android.Ragetap.Detection;

namespace Com.Prisatix.Android.Ragetap.Detection {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapRules']"
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/detection/RageTapRules", DoNotGenerateAcw=true)]
	public class RageTapRules : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the RageTapRules Java class, read from _members. It is internal so
		/// other types in this assembly can reuse it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Reports this wrapper's Java class to the Java.Lang.Object base class. The value comes
		/// from the same _members table as every method call, so the two cannot disagree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type that _members was created for. For a subclass, this is still
		/// RageTapRules, not the subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor when it wraps an existing Java RageTapRules, for
		/// example inside GetObject. No Java constructor runs in that case.
		/// </summary>
		protected RageTapRules (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapRules']/constructor[@name='RageTapRules' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.conf.RageTapConfiguration']]"
		[Register (".ctor", "(Lcom/prisatix/android/agent/conf/RageTapConfiguration;)V", "")]
		public unsafe RageTapRules (global::Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration? configuration) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this managed instance,
			// so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null configuration is passed to Java as a null reference. Whatever the Java
				// constructor does with it is outside this wrapper.
				__args [0] = new JniArgumentValue ((configuration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				// GetType() is passed so a managed subclass is created with its own Java class.
				// The signature takes a single RageTapConfiguration and returns void.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/agent/conf/RageTapConfiguration;)V", GetType (), __args);
				// The local reference to the new object is given to this wrapper before
				// FinishCreateInstance completes construction with the same signature and
				// arguments.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/agent/conf/RageTapConfiguration;)V", this, __args);
			} finally {
				// Keeps configuration alive until construction is done, because only its raw
				// handle sits in __args.
				global::System.GC.KeepAlive (configuration);
			}
		}

		/// <summary>
		/// Caches the delegate for calls from Java to exceedsDispersionRadius. It is built once by
		/// the handler below.
		/// </summary>
		static Delegate? cb_exceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_;
#pragma warning disable 0169
		static Delegate GetExceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_Handler ()
		{
			// On the first request, this wraps the n_ method in a delegate the runtime can
			// register as a native method. Later requests return the cached delegate.
			if (cb_exceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_ == null)
				cb_exceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_ExceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_);
			return cb_exceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_;
		}

		static bool n_ExceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_prev, IntPtr native_next)
		{
			// Both TapData references belong to the JNI caller, so DoNotTransfer is used for each.
			// Here the receiver is converted as RageTapRules.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapRules> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var prev = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (native_prev, JniHandleOwnership.DoNotTransfer)!;
			var next = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (native_next, JniHandleOwnership.DoNotTransfer)!;
			// The bool from the virtual method, which may be a managed override, is returned
			// directly to Java as its boolean result.
			bool __ret = __this.ExceedsDispersionRadius (prev, next);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapRules']/method[@name='exceedsDispersionRadius' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.ragetap.detection.TapData'] and parameter[2][@type='com.prisatix.android.ragetap.detection.TapData']]"
		[Register ("exceedsDispersionRadius", "(Lcom/prisatix/android/ragetap/detection/TapData;Lcom/prisatix/android/ragetap/detection/TapData;)Z", "GetExceedsDispersionRadius_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_Handler")]
		public virtual unsafe bool ExceedsDispersionRadius (global::Com.Prisatix.Android.Ragetap.Detection.TapData? prev, global::Com.Prisatix.Android.Ragetap.Detection.TapData? next)
		{
			// "(L...TapData;L...TapData;)Z" means two TapData arguments and a boolean return. The
			// overload below reuses the name exceedsTimespanDifference, so the descriptor, not the
			// name, picks the Java method.
			const string __id = "exceedsDispersionRadius.(Lcom/prisatix/android/ragetap/detection/TapData;Lcom/prisatix/android/ragetap/detection/TapData;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Either argument may be null on its own. For example, prev null and next set
				// gives __args[0] = IntPtr.Zero and __args[1] = next.Handle.
				__args [0] = new JniArgumentValue ((prev == null) ? IntPtr.Zero : ((global::Java.Lang.Object) prev).Handle);
				__args [1] = new JniArgumentValue ((next == null) ? IntPtr.Zero : ((global::Java.Lang.Object) next).Handle);
				// The Java result is returned exactly as Java gives it; this wrapper adds no check
				// and no conversion.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both arguments stay reachable until the Java call has returned, even though they
				// are no longer used after their handles were copied.
				global::System.GC.KeepAlive (prev);
				global::System.GC.KeepAlive (next);
			}
		}

		static Delegate? cb_exceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the exceedsTapDuration callback delegate on first request and returns the cached
		/// one after that.
		/// </summary>
		static Delegate GetExceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_Handler ()
		{
			if (cb_exceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_ == null)
				cb_exceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_ExceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_);
			return cb_exceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_;
		}

		static bool n_ExceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tap)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapRules> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var tap = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (native_tap, JniHandleOwnership.DoNotTransfer)!;
			// A single TapData is unwrapped and passed on; the override's bool goes back to Java
			// unchanged.
			bool __ret = __this.ExceedsTapDuration (tap);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapRules']/method[@name='exceedsTapDuration' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.ragetap.detection.TapData']]"
		[Register ("exceedsTapDuration", "(Lcom/prisatix/android/ragetap/detection/TapData;)Z", "GetExceedsTapDuration_Lcom_prisatix_android_ragetap_detection_TapData_Handler")]
		public virtual unsafe bool ExceedsTapDuration (global::Com.Prisatix.Android.Ragetap.Detection.TapData? tap)
		{
			// "(L...TapData;)Z" is one TapData argument and a boolean return, so the argument
			// array has one slot.
			const string __id = "exceedsTapDuration.(Lcom/prisatix/android/ragetap/detection/TapData;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((tap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tap).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (tap);
			}
		}

		/// <summary>
		/// Delegate cache for the two-TapData overload of exceedsTimespanDifference. It is kept
		/// apart from the TapData-and-long overload's cache below, because the two overloads need
		/// different native signatures.
		/// </summary>
		static Delegate? cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_;
#pragma warning disable 0169
		static Delegate GetExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_Handler ()
		{
			if (cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_ == null)
				cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_ExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_);
			return cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_;
		}

		static bool n_ExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_prev, IntPtr native_next)
		{
			// Converts prev and next the same way as the dispersion check, then calls the
			// TapData-and-TapData overload of the managed method.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapRules> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var prev = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (native_prev, JniHandleOwnership.DoNotTransfer)!;
			var next = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (native_next, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.ExceedsTimespanDifference (prev, next);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapRules']/method[@name='exceedsTimespanDifference' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.ragetap.detection.TapData'] and parameter[2][@type='com.prisatix.android.ragetap.detection.TapData']]"
		[Register ("exceedsTimespanDifference", "(Lcom/prisatix/android/ragetap/detection/TapData;Lcom/prisatix/android/ragetap/detection/TapData;)Z", "GetExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_Lcom_prisatix_android_ragetap_detection_TapData_Handler")]
		public virtual unsafe bool ExceedsTimespanDifference (global::Com.Prisatix.Android.Ragetap.Detection.TapData? prev, global::Com.Prisatix.Android.Ragetap.Detection.TapData? next)
		{
			// Unlike the overload below, this descriptor ends its parameters with a second TapData
			// rather than J. That is how the JNI lookup tells the two methods apart.
			const string __id = "exceedsTimespanDifference.(Lcom/prisatix/android/ragetap/detection/TapData;Lcom/prisatix/android/ragetap/detection/TapData;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((prev == null) ? IntPtr.Zero : ((global::Java.Lang.Object) prev).Handle);
				__args [1] = new JniArgumentValue ((next == null) ? IntPtr.Zero : ((global::Java.Lang.Object) next).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (prev);
				global::System.GC.KeepAlive (next);
			}
		}

		/// <summary>
		/// Cache for the overload whose second parameter is a Java long, which is why its name ends
		/// in _J.
		/// </summary>
		static Delegate? cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_J;
#pragma warning disable 0169
		static Delegate GetExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_JHandler ()
		{
			if (cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_J == null)
				cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_Z) n_ExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_J);
			return cb_exceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_J;
		}

		/// <summary>
		/// The timestamp comes from Java as a plain 64-bit value, so only the tap needs converting
		/// to a wrapper.
		/// </summary>
		static bool n_ExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_J (IntPtr jnienv, IntPtr native__this, IntPtr native_tap, long timestamp)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapRules> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var tap = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (native_tap, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.ExceedsTimespanDifference (tap, timestamp);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapRules']/method[@name='exceedsTimespanDifference' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.ragetap.detection.TapData'] and parameter[2][@type='long']]"
		[Register ("exceedsTimespanDifference", "(Lcom/prisatix/android/ragetap/detection/TapData;J)Z", "GetExceedsTimespanDifference_Lcom_prisatix_android_ragetap_detection_TapData_JHandler")]
		public virtual unsafe bool ExceedsTimespanDifference (global::Com.Prisatix.Android.Ragetap.Detection.TapData? tap, long timestamp)
		{
			// "(L...TapData;J)Z" means a TapData, a Java long and a boolean return. For example, a
			// call with tap and 1500 fills two slots, the tap's handle and the value 1500.
			const string __id = "exceedsTimespanDifference.(Lcom/prisatix/android/ragetap/detection/TapData;J)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((tap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tap).Handle);
				// The long is stored in the argument by value, so it needs no handle and no
				// KeepAlive. Only tap is kept alive in the finally block.
				__args [1] = new JniArgumentValue (timestamp);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (tap);
			}
		}

		static Delegate? cb_hasMinimumNumberOfTaps_I;
#pragma warning disable 0169
		static Delegate GetHasMinimumNumberOfTaps_IHandler ()
		{
			if (cb_hasMinimumNumberOfTaps_I == null)
				cb_hasMinimumNumberOfTaps_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_HasMinimumNumberOfTaps_I);
			return cb_hasMinimumNumberOfTaps_I;
		}

		/// <summary>
		/// The int count is passed as it is; only the receiver needs converting to a wrapper.
		/// </summary>
		static bool n_HasMinimumNumberOfTaps_I (IntPtr jnienv, IntPtr native__this, int numOfTaps)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapRules> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.HasMinimumNumberOfTaps (numOfTaps);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapRules']/method[@name='hasMinimumNumberOfTaps' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("hasMinimumNumberOfTaps", "(I)Z", "GetHasMinimumNumberOfTaps_IHandler")]
		public virtual unsafe bool HasMinimumNumberOfTaps (int numOfTaps)
		{
			// "(I)Z" is one int argument and a boolean return. With no object arguments there is
			// nothing to keep alive, so this method has no try/finally.
			const string __id = "hasMinimumNumberOfTaps.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (numOfTaps);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

		/// <summary>
		/// The only JNI binding table for RageTapRules. The constructor, every check and both
		/// threshold properties use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/detection/RageTapRules", typeof (RageTapRules));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Exposes the table to the base class so shared Java.Lang.Object code finds
			// RageTapRules members.
			get { return _members; }
		}
	}
}
