/*
 * Exposes a Java segment factory to .NET. Managed callers use CreateSegment, which packs an
 * app-start action, a session and a server id into JNI arguments and calls the Java createSegment
 * method. When Java calls createSegment on a managed subclass, the registered handler routes it
 * through n_CreateSegment back into the virtual CreateSegment. Both directions resolve the Java
 * class and method through the shared static _members table. The ISegmentFactory implementation
 * narrows the loosely typed action and forwards to CreateSegment.
 */
using System;
using System.IO.Compression;
using Android.Runtime;
using Com.Prisatix.Android.Lifecycle;
using Com.Prisatix.Android.Lifecycle.Appstart;
using Prisatix.Xamarin.Binding.Android.Data;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle {
	/// <java-name>com/prisatix/android/agent/events/lifecycle/AppStartSegmentFactory</java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/AppStartSegmentFactory", DoNotGenerateAcw=true)]
	public class AppStartSegmentFactory : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.ISegmentFactory {

		/// <summary>
		/// Holds the Java class lookup and method cache for every call in this type, so the class
		/// name string must match the Java class exactly or lookups fail.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/AppStartSegmentFactory", typeof (AppStartSegmentFactory));

		/// <summary>
		/// JNI handle of the Java class, hiding the base class's value so callers inside the
		/// assembly get this class rather than java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Required to satisfy the Xamarin.Android Designer.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Required to satisfy the Xamarin.Android Designer.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this tells the Java.Lang.Object base which Java class
			// and managed type this wrapper stands for when it resolves calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Required to satisfy the Xamarin.Android Designer.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer decides whether
		/// this wrapper takes over the incoming JNI reference.
		/// </summary>
		protected AppStartSegmentFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AppStartSegmentFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached, so building another one
			// would leave that object without its wrapper.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing the runtime type lets StartCreateInstance pick the Java class of a managed
			// subclass; the wrapper takes ownership of the local reference before
			// FinishCreateInstance runs the Java no-argument constructor.
			global::Java.Interop.JniObjectReference __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached callback delegate, null until the handler below first builds it and reused after
		/// that.
		/// </summary>
		static Delegate cb_createSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_I;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CreateSegment, so the runtime calls it when binding a
		/// managed override to the Java method; it builds the delegate only once.
		/// </summary>
		static Delegate GetCreateSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_IHandler ()
		{
			if (cb_createSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_I == null)
				cb_createSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_L) n_CreateSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_I);
			return cb_createSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_I;
		}

		/// <summary>
		/// Java-to-managed entry point: handles are wrapped with DoNotTransfer because the Java
		/// caller still owns them, and the managed result goes back as a new local reference.
		/// </summary>
		static IntPtr n_CreateSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_I (IntPtr jnienv, IntPtr native__this, IntPtr native_action, IntPtr native_session, int serverId)
		{
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegmentFactory __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegmentFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction? action = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (native_action, JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.Data.Session? session = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			AppStartSegment? __ret = __this.CreateSegment (action, session, serverId);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds this method to Java createSegment(AppStartAction, Session, int) returning
		/// AppStartSegment; the third Register value names the handler used for overrides.
		/// </summary>
		[global::Android.Runtime.Register ("createSegment", "(Lcom/prisatix/android/lifecycle/appstart/AppStartAction;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment;", "GetCreateSegment_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Lcom_prisatix_android_agent_data_Session_IHandler")]
		public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment? CreateSegment (global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction? action, global::Prisatix.Xamarin.Binding.Android.Data.Session? session, int serverId)
		{
			try {
				// Three slots in Java parameter order; a null action or session becomes a zero
				// handle, which Java sees as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				__args [1] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				__args [2] = new JniArgumentValue (serverId);
				// The descriptor string must match the Java method exactly, or the lookup fails at
				// call time.
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("createSegment.(Lcom/prisatix/android/lifecycle/appstart/AppStartAction;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment;", this, __args);
				// The wrapper takes ownership of the returned local reference; a null Java result
				// comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the argument wrappers reachable until the Java call ends, so their handles
				// are not released while Java still reads them.
				global::System.GC.KeepAlive (action);
				global::System.GC.KeepAlive (session);
			}
		}

		/// <summary>
		/// Casts the general action to AppStartAction, which fails for a Java object of another
		/// class, then casts the segment back to Java.Lang.Object to satisfy the interface.
		/// </summary>
		global::Java.Lang.Object? global::Com.Prisatix.Android.Lifecycle.ISegmentFactory.CreateSegment (global::Java.Lang.Object? action, global::Prisatix.Xamarin.Binding.Android.Data.Session session, int serverId) => CreateSegment (action.JavaCast<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (), session, serverId).JavaCast<global::Java.Lang.Object> ();

	}
}
