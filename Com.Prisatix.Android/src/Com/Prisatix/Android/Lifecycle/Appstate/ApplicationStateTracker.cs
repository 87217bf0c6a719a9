/*
 * Wraps a Java class that implements Android's activity lifecycle callbacks and also offers
 * registerAppStateListener and unregisterAppStateListener for ApplicationStateListener objects. It
 * is built with a component identifier that is passed to the Java constructor. Because it
 * implements Application.IActivityLifecycleCallbacks, an instance can be given to
 * Application.RegisterActivityLifecycleCallbacks, after which Android calls the onActivity methods
 * on the Java object. Each public method forwards its arguments to the matching Java method
 * through the shared _members table. Each n_ callback turns the JNI references from a Java-side
 * call into managed wrappers and calls the managed virtual method, so a C# subclass's override
 * runs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Appstate
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstate']/class[@name='ApplicationStateTracker']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/appstate/ApplicationStateTracker", DoNotGenerateAcw=true)]
	public class ApplicationStateTracker : global::Java.Lang.Object, global::Android.App.Application.IActivityLifecycleCallbacks {
		/// <summary>
		/// Raw JNI reference to the Java class, taken from the shared _members table and kept
		/// internal to this assembly.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable  (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable  (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable  (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java object, for example one handed to managed code by Android;
		/// transfer says whether this wrapper takes over the reference.
		/// </summary>
		protected ApplicationStateTracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register (".ctor", "(Lcom/prisatix/android/lifecycle/callback/ComponentIdentifier;)V", "")]
		public unsafe ApplicationStateTracker (global::Com.Prisatix.Android.Lifecycle.Callback.IComponentIdentifier? activityComponentIdentifier) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java-side construction has already bound a handle, no second Java object is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Reading Handle needs a cast to Java.Lang.Object, so an IComponentIdentifier
				// implementation that does not derive from it makes the cast throw
				// InvalidCastException; null becomes a zero handle.
				__args [0] = new JniArgumentValue (activityComponentIdentifier == null ? IntPtr.Zero : ((global::Java.Lang.Object) activityComponentIdentifier).Handle);
				// The signature string selects the one-argument Java constructor; GetType() makes
				// a subclass create its own Java counterpart.
				var __rm = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/lifecycle/callback/ComponentIdentifier;)V", GetType (), __args);
				// The local reference returned by StartCreateInstance becomes this wrapper's
				// handle before the Java constructor runs.
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same argument array, on the object now bound
				// to this wrapper.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/lifecycle/callback/ComponentIdentifier;)V", this, __args);
			} finally {
				// Keeps the identifier's wrapper alive until the Java constructor has returned, so
				// its handle stays valid for the whole call.
				global::System.GC.KeepAlive (activityComponentIdentifier);
			}
		}

		static Delegate? cb_onActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_;
		static Delegate GetOnActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_Handler ()
		{
			// Creates the delegate for the two-argument onActivityCreated callback on first
			// request and caches it in the static field; the cast picks the delegate type whose
			// parameter list matches the callback.
			if (cb_onActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_ is null)
				cb_onActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_);
			return cb_onActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_;
		}

		static void n_OnActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, IntPtr native_savedInstanceState)
		{
			// The receiving wrapper is looked up from native__this with DoNotTransfer, since the
			// reference belongs to the Java caller.
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			// GetObject returns null for a zero handle; Android passes a null savedInstanceState
			// when the activity is not being recreated, so null here is normal.
			var savedInstanceState = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_savedInstanceState, JniHandleOwnership.DoNotTransfer);
			// The ! only silences the nullable warning; a null activity still reaches the managed
			// method unchanged.
			__this.OnActivityCreated (activity!, savedInstanceState);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("onActivityCreated", "(Landroid/app/Activity;Landroid/os/Bundle;)V", "GetOnActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_Handler")]
		public virtual unsafe void OnActivityCreated (global::Android.App.Activity? activity, global::Android.OS.Bundle? savedInstanceState)
		{
			try {
				// Two slots, one for the activity and one for the Bundle, in the order of the Java
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (activity is null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// A null Bundle is passed on as a zero handle, keeping the Java method's null case
				// for a fresh start.
				__args [1] = new JniArgumentValue (savedInstanceState is null ? IntPtr.Zero : ((global::Java.Lang.Object) savedInstanceState).Handle);
				// From a managed subclass this goes nonvirtually to the Java implementation, so an
				// override that calls base.OnActivityCreated does not loop back into itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivityCreated.(Landroid/app/Activity;Landroid/os/Bundle;)V", this, __args);
			} finally {
				// Both wrappers must stay alive until the Java call returns, because only their
				// handles went into the argument array.
				global::System.GC.KeepAlive (activity);
				global::System.GC.KeepAlive (savedInstanceState);
			}
		}

		static Delegate? cb_onActivityDestroyed_Landroid_app_Activity_;
		static Delegate GetOnActivityDestroyed_Landroid_app_Activity_Handler ()
		{
			// Lazily created and cached delegate for the onActivityDestroyed connector named in
			// its Register attribute.
			if (cb_onActivityDestroyed_Landroid_app_Activity_ is null)
				cb_onActivityDestroyed_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnActivityDestroyed_Landroid_app_Activity_);
			return cb_onActivityDestroyed_Landroid_app_Activity_;
		}

		static void n_OnActivityDestroyed_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The activity reference is only borrowed from the Java caller, hence DoNotTransfer.
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.OnActivityDestroyed (activity!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("onActivityDestroyed", "(Landroid/app/Activity;)V", "GetOnActivityDestroyed_Landroid_app_Activity_Handler")]
		public virtual unsafe void OnActivityDestroyed (global::Android.App.Activity? activity)
		{
			try {
				// One-slot argument array on the stack; it lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (activity is null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// The key combines method name and JNI signature; _members uses it to find and
				// cache the method ID.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivityDestroyed.(Landroid/app/Activity;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		static Delegate? cb_onActivityPaused_Landroid_app_Activity_;
		static Delegate GetOnActivityPaused_Landroid_app_Activity_Handler ()
		{
			// Same lazy, cached creation, for the onActivityPaused connector.
			if (cb_onActivityPaused_Landroid_app_Activity_ is null)
				cb_onActivityPaused_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnActivityPaused_Landroid_app_Activity_);
			return cb_onActivityPaused_Landroid_app_Activity_;
		}

		static void n_OnActivityPaused_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the borrowed activity reference without taking it over; a zero handle gives
			// null.
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.OnActivityPaused (activity!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("onActivityPaused", "(Landroid/app/Activity;)V", "GetOnActivityPaused_Landroid_app_Activity_Handler")]
		public virtual unsafe void OnActivityPaused (global::Android.App.Activity? activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (activity is null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// Calls the Java onActivityPaused with the activity handle, or with null for a
				// null activity.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivityPaused.(Landroid/app/Activity;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		static Delegate? cb_onActivityResumed_Landroid_app_Activity_;
		static Delegate GetOnActivityResumed_Landroid_app_Activity_Handler ()
		{
			// Cached on first request, like the other connectors, for onActivityResumed.
			if (cb_onActivityResumed_Landroid_app_Activity_ is null)
				cb_onActivityResumed_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnActivityResumed_Landroid_app_Activity_);
			return cb_onActivityResumed_Landroid_app_Activity_;
		}

		static void n_OnActivityResumed_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			// Reaches the managed OnActivityResumed, so a C# override sees every resume Android
			// reports to the Java object.
			__this.OnActivityResumed (activity!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("onActivityResumed", "(Landroid/app/Activity;)V", "GetOnActivityResumed_Landroid_app_Activity_Handler")]
		public virtual unsafe void OnActivityResumed (global::Android.App.Activity? activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (activity is null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// Virtual on this exact type, nonvirtual from a subclass, so base calls from an
				// override end in the Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivityResumed.(Landroid/app/Activity;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		static Delegate? cb_onActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_;
		static Delegate GetOnActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_Handler ()
		{
			// Uses the two-argument delegate type, since this callback carries both an activity
			// and a Bundle.
			if (cb_onActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_ is null)
				cb_onActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_);
			return cb_onActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_;
		}

		static void n_OnActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, IntPtr native_outState)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			// outState is the Bundle the activity is saving its state into; it is wrapped, not
			// taken over.
			var outState = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_outState, JniHandleOwnership.DoNotTransfer);
			// Both arguments pass through the ! unchanged, so a null from GetObject still reaches
			// the managed method.
			__this.OnActivitySaveInstanceState (activity!, outState!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("onActivitySaveInstanceState", "(Landroid/app/Activity;Landroid/os/Bundle;)V", "GetOnActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_Handler")]
		public virtual unsafe void OnActivitySaveInstanceState (global::Android.App.Activity? activity, global::Android.OS.Bundle? outState)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (activity is null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// Passes the caller's Bundle handle itself, so anything the Java side writes goes
				// into the activity's saved state.
				__args [1] = new JniArgumentValue (outState is null ? IntPtr.Zero : ((global::Java.Lang.Object) outState).Handle);
				// Slot order must match the signature string: activity first, then Bundle.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivitySaveInstanceState.(Landroid/app/Activity;Landroid/os/Bundle;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (activity);
				// Holds the Bundle's wrapper alive until Java has finished writing to it.
				global::System.GC.KeepAlive (outState);
			}
		}

		static Delegate? cb_onActivityStarted_Landroid_app_Activity_;
		static Delegate GetOnActivityStarted_Landroid_app_Activity_Handler ()
		{
			// Delegate for the onActivityStarted connector, built once and reused.
			if (cb_onActivityStarted_Landroid_app_Activity_ is null)
				cb_onActivityStarted_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnActivityStarted_Landroid_app_Activity_);
			return cb_onActivityStarted_Landroid_app_Activity_;
		}

		static void n_OnActivityStarted_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			// The n_ callback is what lets a managed override of OnActivityStarted receive
			// Java-side calls.
			__this.OnActivityStarted (activity!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("onActivityStarted", "(Landroid/app/Activity;)V", "GetOnActivityStarted_Landroid_app_Activity_Handler")]
		public virtual unsafe void OnActivityStarted (global::Android.App.Activity? activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (activity is null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// Forwards the start event to the Java onActivityStarted.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivityStarted.(Landroid/app/Activity;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		static Delegate? cb_onActivityStopped_Landroid_app_Activity_;
		static Delegate GetOnActivityStopped_Landroid_app_Activity_Handler ()
		{
			// Delegate for the onActivityStopped connector, built once and reused.
			if (cb_onActivityStopped_Landroid_app_Activity_ is null)
				cb_onActivityStopped_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnActivityStopped_Landroid_app_Activity_);
			return cb_onActivityStopped_Landroid_app_Activity_;
		}

		static void n_OnActivityStopped_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			// Calls the managed virtual method with the wrapped activity; a zero handle arrives as
			// null.
			__this.OnActivityStopped (activity!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("onActivityStopped", "(Landroid/app/Activity;)V", "GetOnActivityStopped_Landroid_app_Activity_Handler")]
		public virtual unsafe void OnActivityStopped (global::Android.App.Activity? activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (activity is null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// Forwards the stop event to the Java onActivityStopped with the activity handle.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivityStopped.(Landroid/app/Activity;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		static Delegate? cb_registerAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_;
		static Delegate GetRegisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_Handler ()
		{
			// Connector delegate for registerAppStateListener, created on first request and then
			// cached.
			if (cb_registerAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_ is null)
				cb_registerAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_);
			return cb_registerAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_;
		}

		static void n_RegisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_applicationStateListener)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The listener comes back as an IApplicationStateListener wrapper for the Java object;
			// the reference stays with the Java caller.
			var applicationStateListener = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.IApplicationStateListener> (native_applicationStateListener, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side registration to the managed virtual method so a subclass can
			// observe or change it.
			__this.RegisterAppStateListener (applicationStateListener!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("registerAppStateListener", "(Lcom/prisatix/android/lifecycle/appstate/ApplicationStateListener;)V", "GetRegisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_Handler")]
		public virtual unsafe void RegisterAppStateListener (global::Com.Prisatix.Android.Lifecycle.Appstate.IApplicationStateListener? applicationStateListener)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener must derive from Java.Lang.Object for the cast to succeed; its
				// Handle is what the Java side receives.
				__args [0] = new JniArgumentValue (applicationStateListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) applicationStateListener).Handle);
				// The Java registerAppStateListener is given the listener's Java handle, or null.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("registerAppStateListener.(Lcom/prisatix/android/lifecycle/appstate/ApplicationStateListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper alive until the Java call returns, so its handle
				// stays valid while Java reads it.
				global::System.GC.KeepAlive (applicationStateListener);
			}
		}

		static Delegate? cb_unregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_;
		static Delegate GetUnregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_Handler ()
		{
			// Connector delegate for unregisterAppStateListener, cached after the first call.
			if (cb_unregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_ is null)
				cb_unregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_);
			return cb_unregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_;
		}

		static void n_UnregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_applicationStateListener)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var applicationStateListener = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.IApplicationStateListener> (native_applicationStateListener, JniHandleOwnership.DoNotTransfer);
			// Passes the wrapped listener, or null for a zero handle, to the managed
			// UnregisterAppStateListener.
			__this.UnregisterAppStateListener (applicationStateListener!);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("unregisterAppStateListener", "(Lcom/prisatix/android/lifecycle/appstate/ApplicationStateListener;)V", "GetUnregisterAppStateListener_Lcom_prisatix_android_lifecycle_appstate_ApplicationStateListener_Handler")]
		public virtual unsafe void UnregisterAppStateListener (global::Com.Prisatix.Android.Lifecycle.Appstate.IApplicationStateListener? applicationStateListener)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (applicationStateListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) applicationStateListener).Handle);
				// Java is given the listener's handle; which registered listener it removes is up
				// to the Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("unregisterAppStateListener.(Lcom/prisatix/android/lifecycle/appstate/ApplicationStateListener;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (applicationStateListener);
			}
		}

		/// <summary>
		/// Built once for this type from its JNI class name and managed type and shared by every
		/// instance, constructor and callback here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/appstate/ApplicationStateTracker", typeof (ApplicationStateTracker));
	}
}
