/*
 * Wraps a Java class so .NET code can create it and call its onAppStartCompleted method, and so
 * Java can call back into a managed override of that method. All members find their JNI class and
 * method through the one static _members table. Outgoing calls pass the argument's JNI handle to
 * the Java method. Incoming calls reach n_OnAppStartCompleted through the delegate that the
 * handler method named in the Register attribute hands to the runtime. The class implements
 * IAppStartActionObserver, so an instance can be used wherever that observer is expected.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle {
	/// <java-name>
	/// com/prisatix/android/agent/events/lifecycle/AppStartActionObserverImpl
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/AppStartActionObserverImpl", DoNotGenerateAcw=true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
	public class AppStartActionObserverImpl : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.Appstart.IAppStartActionObserver {
		
		/// <summary>
		/// Holds the delegate that Java calls into. It is filled on the first request by the
		/// handler method below and then reused.
		/// </summary>
		static Delegate cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_;
		/// <summary>
		/// JNI handle of the Java class, read from _members. It is declared new so it hides the
		/// base class member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class this type's member table, so base helpers look up constructors and
		/// methods on this Java class rather than on java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Along with ThresholdType, reports this class's own Java class and managed type from
		/// _members. A subclass that does not override them reports these values too.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object already exists and only needs a managed wrapper; transfer says
		/// whether the wrapper takes over javaReference.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		protected AppStartActionObserverImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Pairs the JNI class name with this managed type. Every member here goes through this
		/// table, so the name must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/AppStartActionObserverImpl", typeof (AppStartActionObserverImpl));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072:Target parameter argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The parameter of method does not have matching annotations.", Justification = "(TDerived)GetUninitializedObject(Type) only runs if `(TDerived) object` cast is also trimmed away")]
		public unsafe AppStartActionObserverImpl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means this wrapper is tied to an existing Java object,
			// so no new Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass allocate its own Java class; the
				// result is a local reference.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes ownership of the local reference here. This must happen before
				// FinishCreateInstance, which runs the Java ()V constructor on this handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The Register attribute on OnAppStartCompleted names this method, and the runtime calls
		/// it to get the delegate for the Java method, so renaming it breaks that link.
		/// </summary>
		static Delegate GetOnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Handler ()
		{
			if (cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ == null)
				cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_);
			return cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_;
		}

		/// <summary>
		/// Runs when Java calls onAppStartCompleted on an object that has a managed peer. It turns
		/// the JNI handles into wrappers and calls the virtual method, so a subclass override runs.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		static void n_OnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appStartAction)
		{
			// DoNotTransfer is used because the Java caller still owns these references and the
			// wrappers must not release them.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartActionObserverImpl __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartActionObserverImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null Java argument arrives as null; the ! only quiets the nullable check and does
			// not guard against null.
			global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction? appStartAction = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (native_appStartAction, JniHandleOwnership.DoNotTransfer);
			__this.OnAppStartCompleted (appStartAction!);
		}

	/// <summary>
	/// Calls the Java onAppStartCompleted on this object. The name-and-signature string must match
	/// the Java method exactly, or the lookup fails.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartActionObserverImpl>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::Android.Runtime.Register ("onAppStartCompleted", "(Lcom/prisatix/android/lifecycle/appstart/AppStartAction;)V", "GetOnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Handler")]
		public unsafe virtual void OnAppStartCompleted (global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction? appStartAction)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null is sent as a zero handle; otherwise the wrapper's JNI handle is passed.
				__args [0] = new JniArgumentValue (appStartAction == null ? IntPtr.Zero : ((global::Java.Lang.Object) appStartAction).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAppStartCompleted.(Lcom/prisatix/android/lifecycle/appstart/AppStartAction;)V", this, __args);
			} finally {
				// Keeps the argument's wrapper, and so its handle, alive until the Java call has
				// returned.
				GC.KeepAlive (appStartAction);
			}
		}

	}
}
