/*
 * Binds a Java class so managed code can call its obtainIdentity method, and so Java can reach a
 * managed override of it. Calls from managed code go through ObtainIdentity, which passes the
 * activity's handle as a JNI argument, invokes the Java virtual method and wraps the returned
 * reference as a ComponentIdentity. Calls from Java arrive through the delegate cached by
 * GetObtainIdentity_Landroid_app_Activity_Handler, reach n_ObtainIdentity_Landroid_app_Activity_,
 * and then call the virtual ObtainIdentity, so a managed subclass override runs. The interface
 * method casts its argument to Activity and forwards it. All JNI lookups share the one static
 * _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Callback
{
	/// <summary>
	/// <para>A <c> <see cref="Com.Prisatix.Android.Lifecycle.Callback.IComponentIdentifier" /></c> implementation creating <c> <see cref="Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity" /></c> instances for <c> android.app.Activity</c> objects. </para>
	/// </summary>
	/// <java-name>
	/// com/prisatix/android/lifecycle/callback/ActivityComponentIdentifier
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/callback/ActivityComponentIdentifier", DoNotGenerateAcw=true)]
	public class ActivityComponentIdentifier : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.Callback.IComponentIdentifier {
		/// <summary>
		/// One table per class, shared by every instance, holds the resolved Java class and the
		/// method IDs used below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/callback/ActivityComponentIdentifier", typeof (ActivityComponentIdentifier));

		/// <summary>
		/// Hides the base member so that this class reports its own Java class handle rather than
		/// the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111:AotUnfriendlyApi", Justification="Trimming doesn't currently support Type.MakeGenericType")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111:AotUnfriendlyApi", Justification="Trimming doesn't currently support Type.MakeGenericType")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this names this binding class as the peer boundary that
			// the runtime checks when dispatching calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111:AotUnfriendlyApi", Justification="Trimming doesn't currently support Type.MakeGenericType")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes over that
		/// reference.
		/// </summary>
		protected ActivityComponentIdentifier (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.lifecycle.callback']/class[@name='ActivityComponentIdentifier']/constructor[@name='ActivityComponentIdentifier' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111:AotUnfriendlyApi", Justification="Trimming doesn't currently support Type.MakeGenericType")]
		public unsafe ActivityComponentIdentifier () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, the Java object exists, and creating a second one
			// would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() is passed so that a managed subclass gets its matching Java type, not this
			// base class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is attached before the Java constructor runs, so the peer can be found if
			// Java calls back during construction; this wrapper owns the local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "_members.InvokeAbstract___ is only referenced when the class handle was created outside Mono.Android.dll's mono_android_type_map")]
		static Delegate cb_obtainIdentity_Landroid_app_Activity_;
#pragma warning disable 0169
		static Delegate GetObtainIdentity_Landroid_app_Activity_Handler ()
		{
			// The delegate is built on first request and reused for every later registration.
			if (cb_obtainIdentity_Landroid_app_Activity_ == null)
				cb_obtainIdentity_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ObtainIdentity_Landroid_app_Activity_);
			return cb_obtainIdentity_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java calls in here with raw handles for the receiver and the activity.
		/// </summary>
		static IntPtr n_ObtainIdentity_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			// DoNotTransfer leaves both references with the Java caller; the wrappers only look
			// them up.
			global::Com.Prisatix.Android.Lifecycle.Callback.ActivityComponentIdentifier __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Callback.ActivityComponentIdentifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Activity? activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			// Dispatching through the virtual method lets an override in a managed subclass
			// produce the identity returned to Java.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ObtainIdentity (activity));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.callback']/class[@name='ActivityComponentIdentifier']/method[@name='obtainIdentity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[global::Android.Runtime.Register ("obtainIdentity", "(Landroid/app/Activity;)Lcom/prisatix/android/lifecycle/callback/ComponentIdentity;", "GetObtainIdentity_Landroid_app_Activity_Handler")]
		public unsafe virtual global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity? ObtainIdentity (global::Android.App.Activity? activity)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null activity is sent as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// The returned local reference is handed to the wrapper, which takes ownership of
				// it.
				global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity __ret = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity> (_members.InstanceMethods.InvokeVirtualObjectMethod ("obtainIdentity.(Landroid/app/Activity;)Lcom/prisatix/android/lifecycle/callback/ComponentIdentity;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Only the raw handle was passed, so the activity wrapper must stay reachable
				// until the Java call has returned.
				global::System.GC.KeepAlive (activity);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The base method either has the Register attribute or is a MCW static override")]
		global::Com.Prisatix.Android.Lifecycle.Callback.ComponentIdentity global::Com.Prisatix.Android.Lifecycle.Callback.IComponentIdentifier.ObtainIdentity (global::Java.Lang.Object p0)
		{
			// The cast checks the Java type, so an argument that is not an Activity fails here
			// instead of reaching the Java method.
			return ObtainIdentity (global::Java.Interop.JavaObjectExtensions.JavaCast<global::Android.App.Activity> (p0));
		}

	}
}
