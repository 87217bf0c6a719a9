/*
 * Managed wrapper around a Java lifecycle controller object. C# code can build it from five
 * collaborators and call its three void methods across JNI. Every call goes through the shared
 * static _members table, which finds the Java class, constructor and method IDs by their JNI
 * signatures. Calls from managed code into Java pack their arguments into a stack-allocated
 * JniArgumentValue array and call the Java method. Calls from Java arrive through the static n_
 * methods, which find the managed peer and call the matching virtual method, so a C# subclass can
 * override each of the three. Argument references are borrowed in both directions; only the
 * constructor takes ownership of a reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='LifecycleController']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/LifecycleController", DoNotGenerateAcw=true)]
	public class LifecycleController : global::Java.Lang.Object {

		/// <summary>
		/// Handle of the Java class that _members resolved, available inside the assembly to code
		/// that needs the raw class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this type's member table, so inherited helpers look
		/// members up on this Java class rather than on java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle for this wrapper type, taken from the same _members entry
		/// as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type that _members was created for, which is LifecycleController
		/// itself, not the runtime type of a subclass instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, such as one handed over from Java; transfer
		/// says whether this wrapper takes over the passed reference or leaves it with the caller.
		/// </summary>
		protected LifecycleController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Per-class cache of the JNI class and of method IDs, keyed by the Java class's JNI name.
		/// Every member below looks its target up here by a name-and-signature string, so a wrong
		/// signature string only fails when that member is first used at run time.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/LifecycleController", typeof (LifecycleController));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='LifecycleController']/constructor[@name='LifecycleController' and count(parameter)=5 and parameter[1][@type='com.prisatix.android.lifecycle.action.LifecycleActionFactory'] and parameter[2][@type='com.prisatix.android.agent.events.lifecycle.FinishedActionObserver'] and parameter[3][@type='com.prisatix.android.agent.events.lifecycle.StoreActionObserver'] and parameter[4][@type='com.prisatix.android.agent.measurement.MeasurementProvider'] and parameter[5][@type='com.prisatix.android.lifecycle.ActionAggregator']]"
		[Register (".ctor", "(Lcom/prisatix/android/lifecycle/action/LifecycleActionFactory;Lcom/prisatix/android/agent/events/lifecycle/FinishedActionObserver;Lcom/prisatix/android/agent/events/lifecycle/StoreActionObserver;Lcom/prisatix/android/agent/measurement/MeasurementProvider;Lcom/prisatix/android/lifecycle/ActionAggregator;)V", "")]
		public unsafe LifecycleController (global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleActionFactory actionFactory, global::Com.Prisatix.Android.Agent.Events.Lifecycle.FinishedActionObserver finishedActionObserver, global::Com.Prisatix.Android.Agent.Events.Lifecycle.StoreActionObserver storeActionObserver, global::Com.Prisatix.Android.Agent.Measurement.IMeasurementProvider measurementProvider, global::Com.Prisatix.Android.Lifecycle.IActionAggregator actionAggregator) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor can leave a handle already set when Java itself created the
			// object and is activating this managed peer. Going on would create a second Java
			// instance, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Five slots, one for each Java constructor parameter in signature order; a null
				// argument becomes IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// Interface-typed arguments are cast to Java.Lang.Object to reach their handle, so
				// an implementation that does not derive from Java.Lang.Object throws
				// InvalidCastException here.
				__args [0] = new JniArgumentValue (actionFactory == null ? IntPtr.Zero : ((global::Java.Lang.Object) actionFactory).Handle);
				__args [1] = new JniArgumentValue ((finishedActionObserver == null) ? IntPtr.Zero : ((global::Java.Lang.Object) finishedActionObserver).Handle);
				__args [2] = new JniArgumentValue ((storeActionObserver == null) ? IntPtr.Zero : ((global::Java.Lang.Object) storeActionObserver).Handle);
				__args [3] = new JniArgumentValue (measurementProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) measurementProvider).Handle);
				__args [4] = new JniArgumentValue (actionAggregator == null ? IntPtr.Zero : ((global::Java.Lang.Object) actionAggregator).Handle);
				// Creates the Java object for the runtime type of this, which may be a managed
				// subclass, and returns a local reference to it.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/lifecycle/action/LifecycleActionFactory;Lcom/prisatix/android/agent/events/lifecycle/FinishedActionObserver;Lcom/prisatix/android/agent/events/lifecycle/StoreActionObserver;Lcom/prisatix/android/agent/measurement/MeasurementProvider;Lcom/prisatix/android/lifecycle/ActionAggregator;)V", this.GetType (), __args);
				// Binds the new Java object to this wrapper; TransferLocalRef means the wrapper
				// takes over the local reference instead of the caller deleting it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same signature and arguments, after SetHandle
				// has already bound the object to this wrapper.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/lifecycle/action/LifecycleActionFactory;Lcom/prisatix/android/agent/events/lifecycle/FinishedActionObserver;Lcom/prisatix/android/agent/events/lifecycle/StoreActionObserver;Lcom/prisatix/android/agent/measurement/MeasurementProvider;Lcom/prisatix/android/lifecycle/ActionAggregator;)V", this, __args);
			} finally {
				// Keeps each argument wrapper reachable until the JNI calls return, so the
				// collector cannot finalize a wrapper whose handle still sits in __args.
				GC.KeepAlive (actionFactory);
				GC.KeepAlive (finishedActionObserver);
				GC.KeepAlive (storeActionObserver);
				GC.KeepAlive (measurementProvider);
				GC.KeepAlive (actionAggregator);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed createEvent callback; it stays null until the
		/// handler getter first runs.
		/// </summary>
		static Delegate? cb_createEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CreateEvent and used when native methods are
		/// registered for a managed subclass. The delegate is built on first request and reused
		/// after that.
		/// </summary>
		static Delegate GetCreateEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_Handler ()
		{
			if (cb_createEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_ == null)
				cb_createEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_CreateEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_);
			return cb_createEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_;
		}

		/// <summary>
		/// Entry point that Java calls for createEvent on a managed subclass; every handle is
		/// borrowed from the JNI call, hence DoNotTransfer throughout.
		/// </summary>
		static void n_CreateEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_componentIdentity, IntPtr native_eventType)
		{
			global::Com.Prisatix.Android.Lifecycle.LifecycleController __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.LifecycleController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null argument comes back from GetObject as null, despite the null-forgiving
			// operator, and is passed on as null.
			global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity? componentIdentity = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity> (native_componentIdentity, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType? eventType = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType> (native_eventType, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch reaches a subclass override if there is one; otherwise the base
			// CreateEvent calls back into the Java method.
			__this.CreateEvent (componentIdentity, eventType);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='LifecycleController']/method[@name='createEvent' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.lifecycle.callback.ComponentIdentity'] and parameter[2][@type='com.prisatix.android.lifecycle.event.ActivityEventType']]"
		[Register ("createEvent", "(Lcom/prisatix/android/lifecycle/callback/ComponentIdentity;Lcom/prisatix/android/lifecycle/event/ActivityEventType;)V", "GetCreateEvent_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Lcom_prisatix_android_lifecycle_event_ActivityEventType_Handler")]
		public virtual unsafe void CreateEvent (global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity? componentIdentity, global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType? eventType)
		{
			// Passes both arguments as borrowed handles and calls Java createEvent. A Java
			// exception thrown there surfaces as a managed exception once the finally block has
			// run.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (componentIdentity == null ? IntPtr.Zero : ((global::Java.Lang.Object) componentIdentity).Handle);
				__args [1] = new JniArgumentValue (eventType == null ? IntPtr.Zero : ((global::Java.Lang.Object) eventType).Handle);
				// The id is the method name plus its JNI signature, the key _members uses to find
				// and cache the Java method ID.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("createEvent.(Lcom/prisatix/android/lifecycle/callback/ComponentIdentity;Lcom/prisatix/android/lifecycle/event/ActivityEventType;)V", this, __args);
			} finally {
				// Same reachability guard as in the constructor, covering the call above.
				GC.KeepAlive (componentIdentity);
				GC.KeepAlive (eventType);
			}
		}

		/// <summary>
		/// Cached delegate for the onLifecycleCompleted callback, filled in the same lazy way as
		/// the createEvent one.
		/// </summary>
		static Delegate? cb_onLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in OnLifecycleCompleted's Register attribute; it uses the one-argument
		/// marshal delegate type because Java passes only the component identity.
		/// </summary>
		static Delegate GetOnLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Handler ()
		{
			if (cb_onLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_ == null)
				cb_onLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_);
			return cb_onLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_;
		}

		/// <summary>
		/// Java entry point for onLifecycleCompleted; it resolves this and the identity from
		/// borrowed handles and forwards them to the virtual method.
		/// </summary>
		static void n_OnLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_componentIdentity)
		{
			global::Com.Prisatix.Android.Lifecycle.LifecycleController __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.LifecycleController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity? componentIdentity = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity> (native_componentIdentity, JniHandleOwnership.DoNotTransfer)!;
			__this.OnLifecycleCompleted (componentIdentity);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='LifecycleController']/method[@name='onLifecycleCompleted' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.lifecycle.callback.ComponentIdentity']]"
		[Register ("onLifecycleCompleted", "(Lcom/prisatix/android/lifecycle/callback/ComponentIdentity;)V", "GetOnLifecycleCompleted_Lcom_prisatix_android_lifecycle_callback_ComponentIdentity_Handler")]
		public virtual unsafe void OnLifecycleCompleted (global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity? componentIdentity)
		{
			try {
				// One slot for the identity; a null identity reaches Java as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (componentIdentity == null ? IntPtr.Zero : ((global::Java.Lang.Object) componentIdentity).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onLifecycleCompleted.(Lcom/prisatix/android/lifecycle/callback/ComponentIdentity;)V", this, __args);
			} finally {
				GC.KeepAlive (componentIdentity);
			}
		}

		/// <summary>
		/// Cached delegate for the onUserActionClosed callback.
		/// </summary>
		static Delegate? cb_onUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_;
#pragma warning disable 0169
		/// <summary>
		/// Handler looked up by name from the Register attribute on OnUserActionClosed.
		/// </summary>
		static Delegate GetOnUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Handler ()
		{
			if (cb_onUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_ == null)
				cb_onUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_);
			return cb_onUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_;
		}

		static void n_OnUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_lifecycleAction)
		{
			global::Com.Prisatix.Android.Lifecycle.LifecycleController __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.LifecycleController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument is resolved as the ILifecycleAction interface type, matching the
			// parameter of OnUserActionClosed, not as a concrete class.
			global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction? lifecycleAction = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction> (native_lifecycleAction, JniHandleOwnership.DoNotTransfer)!;
			__this.OnUserActionClosed (lifecycleAction);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='LifecycleController']/method[@name='onUserActionClosed' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.lifecycle.action.LifecycleAction']]"
		[Register ("onUserActionClosed", "(Lcom/prisatix/android/lifecycle/action/LifecycleAction;)V", "GetOnUserActionClosed_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Handler")]
		public virtual unsafe void OnUserActionClosed (global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction? lifecycleAction)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same marshalling as OnLifecycleCompleted, but the argument is an interface, so
				// the Java.Lang.Object cast needs an implementation that derives from it.
				__args [0] = new JniArgumentValue (lifecycleAction == null ? IntPtr.Zero : ((global::Java.Lang.Object) lifecycleAction).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onUserActionClosed.(Lcom/prisatix/android/lifecycle/action/LifecycleAction;)V", this, __args);
			} finally {
				// Holds the action wrapper alive until Java has returned.
				GC.KeepAlive (lifecycleAction);
			}
		}

	}
}
