/*
 * Wraps the Java class ActionThreadLocal for managed code. A static JniPeerMembers object holds
 * its JNI class and method lookups, and every constructor, property and method routes through that
 * object. CurrentAction and CloseAll call the Java static methods getCurrentAction and closeAll.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android {
	/// <java-name>
	/// com/prisatix/android/agent/ActionThreadLocal
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/ActionThreadLocal", DoNotGenerateAcw=true)]
	public sealed class ActionThreadLocal : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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
		/// The runtime uses this constructor to wrap an existing Java object; transfer says whether
		/// the wrapper takes over the given JNI reference.
		/// </summary>
		internal ActionThreadLocal (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/ActionThreadLocal", typeof (ActionThreadLocal));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ActionThreadLocal () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the Java object already exists, so creating a second one is
			// skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance allocates the Java object from the ()V signature and this
				// object's runtime type, and FinishCreateInstance then runs the constructor.
				// SetHandle, called between them, takes ownership of the local reference.
				JniObjectReference peerReference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (peerReference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		public static unsafe DTXActionImpl CurrentAction {
			[global::Android.Runtime.Register ("getCurrentAction", "()Lcom/prisatix/android/agent/DTXActionImpl;", "")]
			get {
				// The Java result arrives as a local reference, and TransferLocalRef hands it to
				// the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.DTXActionImpl> (_members.StaticMethods.InvokeObjectMethod ("getCurrentAction.()Lcom/prisatix/android/agent/DTXActionImpl;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("closeAll", "()V", "")]
		public static unsafe void CloseAll ()
		{
			// The "name.signature" string lets _members find the JNI ID of the static method.
			_members.StaticMethods.InvokeVoidMethod ("closeAll.()V", null);
		}
	}
}
