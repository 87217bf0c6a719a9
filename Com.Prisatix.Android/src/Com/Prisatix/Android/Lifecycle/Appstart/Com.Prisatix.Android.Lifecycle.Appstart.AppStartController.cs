/*
 * Declares the managed peer for the Java class AppStartController, so that C# code can construct
 * it and call its four void methods through JNI. Each public method packs its arguments into a JNI
 * argument array and invokes the Java method of the same name through the shared _members table.
 * Each method also has a static handler that builds a cached delegate and a static n_ trampoline.
 * Through these, Java can reach a managed subclass's override: the trampoline turns raw JNI
 * handles back into managed objects and calls the virtual method. The constructor has to create
 * and bind the Java instance before any of these calls can be made.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Prisatix.Android.Lifecycle.Appstart {
	/// <summary>
	/// Binds this type to the named Java class. DoNotGenerateAcw=true stops a Java wrapper class
	/// from being emitted for it, because the Java class already exists.
	/// </summary>
	[Register ("com/prisatix/android/lifecycle/appstart/AppStartController", DoNotGenerateAcw=true)]
	public class AppStartController : global::Java.Lang.Object {
		/// <summary>
		/// Gives the JNI class handle that _members resolved for the Java class AppStartController.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the shared _members table, so that base-class JNI calls on this object
		/// resolve against this Java class.
		/// </summary>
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
		/// Called by the runtime to wrap a Java instance that already exists. transfer says whether
		/// this object takes over the given reference or leaves it with the caller.
		/// </summary>
		protected AppStartController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// One cached delegate per Java-callable method. Each field stays null until its
		/// Get…Handler method first runs, and is reused after that.
		/// </summary>
		static Delegate cb_appStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		static Delegate cb_appStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_;
		static Delegate cb_appStartStopped;
		static Delegate cb_cancelAppStart;

		// Metadata.xml XPath constructor reference: path="/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartController']/constructor[@name='AppStartController' and count(parameter)=4 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementProvider'] and parameter[2][@type='com.prisatix.android.lifecycle.appstart.AppStartAggregator'] and parameter[3][@type='com.prisatix.android.lifecycle.appstart.AppStartActionObserver'] and parameter[4][@type='android.app.Application']]"
		[Register (".ctor", "(Lcom/prisatix/android/agent/measurement/MeasurementProvider;Lcom/prisatix/android/lifecycle/appstart/AppStartAggregator;Lcom/prisatix/android/lifecycle/appstart/AppStartActionObserver;Landroid/app/Application;)V", "")]
		public unsafe AppStartController (Com.Prisatix.Android.Agent.Measurement.IMeasurementProvider? measurementProvider, IAppStartAggregator? appStartAggregator, IAppStartActionObserver? appStartActionObserver, global::Android.App.Application? application) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the object is already bound to a Java instance, for example
			// when the runtime built it for an existing Java object. Creating a second Java object
			// would then be wrong, so the constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null managed argument is passed as IntPtr.Zero, which Java receives as null.
				// Any non-null argument must be a Java.Lang.Object, or the cast throws.
				__args [0] = new JniArgumentValue ((measurementProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) measurementProvider).Handle);
				__args [1] = new JniArgumentValue ((appStartAggregator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appStartAggregator).Handle);
				__args [2] = new JniArgumentValue ((appStartActionObserver == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appStartActionObserver).Handle);
				__args [3] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				// The runtime type is passed rather than typeof(AppStartController), so that a
				// managed subclass gets an instance of its own registered Java class instead of
				// the base class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/agent/measurement/MeasurementProvider;Lcom/prisatix/android/lifecycle/appstart/AppStartAggregator;Lcom/prisatix/android/lifecycle/appstart/AppStartActionObserver;Landroid/app/Application;)V", this.GetType (), __args);
				// Takes over the local reference returned by the create call. This binds the
				// managed object to its Java instance before construction is finished.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes the Java-side construction only after SetHandle. Java constructor code
				// that calls back into overridden methods can then find this managed peer.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/agent/measurement/MeasurementProvider;Lcom/prisatix/android/lifecycle/appstart/AppStartAggregator;Lcom/prisatix/android/lifecycle/appstart/AppStartActionObserver;Landroid/app/Application;)V", this, __args);
			} finally {
				// Keeps each argument reachable until the JNI call has finished. Otherwise a
				// collected wrapper could release the handle that was copied into __args while the
				// call was still using it.
				global::System.GC.KeepAlive (measurementProvider);
				global::System.GC.KeepAlive (appStartAggregator);
				global::System.GC.KeepAlive (appStartActionObserver);
				global::System.GC.KeepAlive (application);
			}
		}

		/// <summary>
		/// Lazily creates the delegate that lets Java call n_AppStart… and caches it. Every later
		/// registration reuses the same delegate.
		/// </summary>
		static Delegate GetAppStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
		{
			if (cb_appStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
				cb_appStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_AppStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
			return cb_appStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		}

		/// <summary>
		/// Entry point used when Java calls appStart on an object that has a managed override.
		/// DoNotTransfer is used because the JNI caller still owns these local references. The
		/// null-forgiving operators mean the trampoline itself does no null checks.
		/// </summary>
		static void n_AppStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_applicationName, IntPtr native_userActionStartPoint, IntPtr native_appStartPoint)
		{
			AppStartController __this = global::Java.Lang.Object.GetObject<AppStartController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? applicationName = JNIEnv.GetString (native_applicationName, JniHandleOwnership.DoNotTransfer);
			Com.Prisatix.Android.Agent.Measurement.MeasurementPoint userActionStartPoint = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_userActionStartPoint, JniHandleOwnership.DoNotTransfer)!;
			Com.Prisatix.Android.Agent.Measurement.MeasurementPoint appStartPoint = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_appStartPoint, JniHandleOwnership.DoNotTransfer)!;
			__this.AppStart (applicationName, userActionStartPoint, appStartPoint);
		}

		/// <summary>
		/// The third Register argument names the handler method. That is how the runtime connects
		/// an override in a managed subclass to the Java method.
		/// </summary>
		[Register ("appStart", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)V", "GetAppStart_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
		public virtual unsafe void AppStart (string? applicationName, Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? userActionStartPoint, Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? appStartPoint)
		{
			// Makes a Java string as a JNI local reference. It has to be deleted by hand, which
			// the finally block does.
			var native_applicationName = JNIEnv.NewString (applicationName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_applicationName);
				__args [1] = new JniArgumentValue ((userActionStartPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userActionStartPoint).Handle);
				__args [2] = new JniArgumentValue ((appStartPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appStartPoint).Handle);
				// Looks up the method ID through _members and calls it. Virtual or non-virtual
				// dispatch is chosen from this object's runtime type, so an override that calls
				// base reaches the Java code instead of calling itself again.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("appStart.(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)V", this, __args);
			} finally {
				// Sits in finally so the local string reference is freed even when the Java method
				// throws. Too many leaked local references can overflow the JNI local reference
				// table.
				JNIEnv.DeleteLocalRef (native_applicationName);
				global::System.GC.KeepAlive (userActionStartPoint);
				global::System.GC.KeepAlive (appStartPoint);
			}
		}

		/// <summary>
		/// Same lazy delegate cache as above, for appStartComplete, which takes two reference
		/// arguments.
		/// </summary>
		static Delegate GetAppStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_Handler ()
		{
			if (cb_appStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_ == null)
				cb_appStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AppStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_);
			return cb_appStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the end point and activity name from JNI handles without taking ownership, then
		/// dispatches to the virtual managed AppStartComplete.
		/// </summary>
		static void n_AppStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_endPoint, IntPtr native_activityName)
		{
			AppStartController __this = global::Java.Lang.Object.GetObject<AppStartController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Prisatix.Android.Agent.Measurement.MeasurementPoint endPoint = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_endPoint, JniHandleOwnership.DoNotTransfer)!;
			string? activityName = JNIEnv.GetString (native_activityName, JniHandleOwnership.DoNotTransfer);
			__this.AppStartComplete (endPoint, activityName);
		}

		[Register ("appStartComplete", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;Ljava/lang/String;)V", "GetAppStartComplete_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Ljava_lang_String_Handler")]
		public virtual unsafe void AppStartComplete (Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? endPoint, string? activityName)
		{
			// Arguments are in Java order: the measurement point comes first and the string
			// second, matching the signature below.
			var native_activityName = JNIEnv.NewString (activityName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((endPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) endPoint).Handle);
				__args [1] = new JniArgumentValue (native_activityName);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("appStartComplete.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_activityName);
				global::System.GC.KeepAlive (endPoint);
			}
		}

		/// <summary>
		/// Caches the delegate for the no-argument appStartStopped callback. The marshal type has
		/// only the env and this pointers.
		/// </summary>
		static Delegate GetAppStartStoppedHandler ()
		{
			if (cb_appStartStopped == null)
				cb_appStartStopped = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_AppStartStopped);
			return cb_appStartStopped;
		}

		/// <summary>
		/// Resolves the managed peer from the Java this reference and calls its virtual
		/// AppStartStopped.
		/// </summary>
		static void n_AppStartStopped (IntPtr jnienv, IntPtr native__this)
		{
			AppStartController __this = global::Java.Lang.Object.GetObject<AppStartController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AppStartStopped ();
		}

		[Register ("appStartStopped", "()V", "GetAppStartStoppedHandler")]
		public virtual unsafe void AppStartStopped ()
		{
			// The method takes no parameters, so null is passed in place of an argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("appStartStopped.()V", this, null);
		}

		/// <summary>
		/// Caches the delegate for the no-argument cancelAppStart callback.
		/// </summary>
		static Delegate GetCancelAppStartHandler ()
		{
			if (cb_cancelAppStart == null)
				cb_cancelAppStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CancelAppStart);
			return cb_cancelAppStart;
		}

		/// <summary>
		/// Resolves the managed peer and forwards the Java call to the virtual CancelAppStart.
		/// </summary>
		static void n_CancelAppStart (IntPtr jnienv, IntPtr native__this)
		{
			AppStartController __this = global::Java.Lang.Object.GetObject<AppStartController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CancelAppStart ();
		}

		[Register ("cancelAppStart", "()V", "GetCancelAppStartHandler")]
		public virtual unsafe void CancelAppStart ()
		{
			// Calls cancelAppStart with no arguments, using the same dispatch as the other
			// wrappers.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("cancelAppStart.()V", this, null);
		}

		/// <summary>
		/// One table shared by all instances. It maps the JNI class name to this managed type and
		/// resolves the class and the method IDs named by signature strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/appstart/AppStartController", typeof (AppStartController));
	}
}
