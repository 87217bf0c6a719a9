/*
 * Exposes a Java app-start placeholder segment to C# through JNI. The constructor creates and
 * binds the Java peer object, and the ParentUserAction property calls the Java getter. A static
 * handler lets Java calls to getParentUserAction reach a managed override. Every JNI lookup goes
 * through the shared _members table, keyed by the Java class path.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Com.Prisatix.Android.Lifecycle.Appstart;
using Com.Prisatix.Android.Useraction;

namespace Com.Prisatix.Android.Useraction
{
	[global::Android.Runtime.RegisterAttribute ("com/prisatix/android/useraction/AppStartPlaceholderSegment", DoNotGenerateAcw = true)]
	public class AppStartPlaceholderSegment : global::Prisatix.Xamarin.Binding.Android.DTXActionImpl {
		static Delegate cb_getParentUserAction;
#pragma warning disable 0169
		/// <summary>
		/// Creates the marshalling delegate for n_GetParentUserAction on first use and caches it in
		/// cb_getParentUserAction. The Register attribute on the ParentUserAction getter names this
		/// method.
		/// </summary>
		static Delegate GetGetParentUserActionHandler ()
		{
			if (cb_getParentUserAction == null)
				cb_getParentUserAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetParentUserAction);
			return cb_getParentUserAction;
		}

		/// <summary>
		/// Finds the managed wrapper for the Java this reference without taking ownership of it. It
		/// then reads ParentUserAction, which a subclass may override, and returns a new local JNI
		/// reference to Java.
		/// </summary>
		static IntPtr n_GetParentUserAction (IntPtr jnienv, IntPtr native__this)
		{
			var __obj = Java.Lang.Object.GetObject<AppStartPlaceholderSegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__obj.ParentUserAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// Hides the base class_ref and returns the JNI class handle held by _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes ownership of
		/// that handle.
		/// </summary>
		protected AppStartPlaceholderSegment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/String;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/lifecycle/appstart/AppStartController;)V", "")]
		public unsafe AppStartPlaceholderSegment (string name, global::Com.Prisatix.Android.Useraction.IUserAction userAction, global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartController appStartController) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, so no second Java instance
			// is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;
			// The Java string is a local reference and is deleted in the finally block whether
			// construction succeeds or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				// A null managed argument is passed to Java as a null reference (IntPtr.Zero).
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) userAction)  == null ? IntPtr.Zero : ((global::Java.Lang.Object) userAction).Handle);
				__args [2] = new JniArgumentValue ((appStartController) == null ? IntPtr.Zero : ((global::Java.Lang.Object) appStartController).Handle);
				// Passing this.GetType() lets a managed subclass create its own Java type.
				// SetHandle takes over the returned local reference before FinishCreateInstance
				// runs with the same signature and arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/lifecycle/appstart/AppStartController;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/lifecycle/appstart/AppStartController;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				// Keeps the wrappers reachable until the JNI calls that used their handles have
				// returned.
				GC.KeepAlive (userAction);
				GC.KeepAlive (appStartController);
			}
		}
		
		/// <summary>
		/// Holds the Java class reference and the method-ID lookups that every member of this type
		/// shares.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/useraction/AppStartPlaceholderSegment", typeof (AppStartPlaceholderSegment));
		
#pragma warning disable 0649
		/// <summary>
		/// Invokes the Java getter virtually, then wraps the result, taking ownership of the
		/// returned local reference.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Useraction.IUserAction ParentUserAction {
			[Register ("getParentUserAction", "()Lcom/prisatix/android/useraction/UserAction;", "GetGetParentUserActionHandler")]
			get {
				const string __id = "getParentUserAction.()Lcom/prisatix/android/useraction/UserAction;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0649

	}
}
