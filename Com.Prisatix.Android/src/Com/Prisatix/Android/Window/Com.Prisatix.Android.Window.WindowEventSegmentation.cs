/*
 * Wraps a Java object built from a list of touch event listeners and a list of key event
 * listeners, which it exposes again through two getters. Managed IList values are converted to
 * Java lists as they cross JNI in each direction. The getters call Java's getTouchEventListeners
 * and getKeyEventListeners. A managed subclass that overrides a getter is reached from Java
 * through the cached delegates and n_ methods, which turn its IList back into a Java list. The
 * constructor must run before either getter, since both use the Java handle it sets.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Window {

	/// <java-name>
	/// com/prisatix/android/window/WindowEventSegmentation
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/window/WindowEventSegmentation", DoNotGenerateAcw=true)]
	public partial class WindowEventSegmentation : global::Java.Lang.Object {
		/// <summary>
		/// Inbound delegate for getKeyEventListeners, built on first request and then reused.
		/// </summary>
		static Delegate? cb_getKeyEventListeners;
#pragma warning disable 0169
		static Delegate GetGetKeyEventListenersHandler ()
		{
			if (cb_getKeyEventListeners == null)
				cb_getKeyEventListeners = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetKeyEventListeners);
			return cb_getKeyEventListeners;
		}

		/// <summary>
		/// Called from Java when a managed subclass overrides KeyEventListeners. The override's
		/// list is returned to Java as a new local reference to a Java list.
		/// </summary>
		static IntPtr n_GetKeyEventListeners (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Window.WindowEventSegmentation __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.WindowEventSegmentation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<global::Com.Prisatix.Android.Window.IOnKeyEventListener>.ToLocalJniHandle (__this.KeyEventListeners);
		}
#pragma warning restore 0169

		/// <summary>
		/// Inbound delegate for getTouchEventListeners, also built on first request.
		/// </summary>
		static Delegate? cb_getTouchEventListeners;
#pragma warning disable 0169
		static Delegate GetGetTouchEventListenersHandler ()
		{
			if (cb_getTouchEventListeners == null)
				cb_getTouchEventListeners = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTouchEventListeners);
			return cb_getTouchEventListeners;
		}

		/// <summary>
		/// Same path as n_GetKeyEventListeners, but it reads the TouchEventListeners override.
		/// </summary>
		static IntPtr n_GetTouchEventListeners (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Window.WindowEventSegmentation __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.WindowEventSegmentation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<global::Com.Prisatix.Android.Window.IOnTouchEventListener>.ToLocalJniHandle (__this.TouchEventListeners);
		}
#pragma warning restore 0169

		/// <summary>
		/// Peer table for this Java class. The constructor and both getters look up their Java
		/// methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/window/WindowEventSegmentation", typeof (WindowEventSegmentation));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java object from its handle, with ownership governed by transfer.
		/// </summary>
		protected WindowEventSegmentation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Ljava/util/List;Ljava/util/List;)V", "")]
		public unsafe WindowEventSegmentation (global::System.Collections.Generic.IList<global::Com.Prisatix.Android.Window.IOnTouchEventListener>? touchEventListeners, global::System.Collections.Generic.IList<global::Com.Prisatix.Android.Window.IOnKeyEventListener>? keyEventListeners) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java-created object is being activated and already has a handle, no second
			// Java instance is made.
			if (	((global::Java.Lang.Object) this).Handle != IntPtr.Zero 
			) return;

			// Converts each managed list to a Java list local reference. Both references are
			// deleted in the finally block after the constructor call, so the Java object must
			// keep its own references if it needs the lists later.
			IntPtr native_touchEventListeners = JavaList<global::Com.Prisatix.Android.Window.IOnTouchEventListener>.ToLocalJniHandle (touchEventListeners);
			IntPtr native_keyEventListeners = JavaList<global::Com.Prisatix.Android.Window.IOnKeyEventListener>.ToLocalJniHandle (keyEventListeners);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_touchEventListeners);
				__args [1] = new JniArgumentValue (native_keyEventListeners);
				// The constructor is looked up by its JNI signature, with the touch list before
				// the key list. This order must match the argument slots above.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Ljava/util/List;)V", ((object) this).GetType (), __args);
				// The peer takes ownership of the new instance's local reference before
				// construction is finished.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Ljava/util/List;)V", this, __args);
			} finally {

				JNIEnv.DeleteLocalRef (native_touchEventListeners);
				JNIEnv.DeleteLocalRef (native_keyEventListeners);
				// The managed lists stay alive until the Java constructor has returned.
				GC.KeepAlive (touchEventListeners);
				GC.KeepAlive (keyEventListeners);
			}
		}

		/// <java-name>
		/// getKeyEventListeners
		/// </java-name>
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Prisatix.Android.Window.IOnKeyEventListener>? KeyEventListeners {
			[global::Android.Runtime.Register ("getKeyEventListeners", "()Ljava/util/List;", "GetGetKeyEventListenersHandler")]
			get {
				const string __id = "getKeyEventListeners.()Ljava/util/List;";
				try {
					// There are no arguments, so null is passed instead of an argument array.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned Java list as an IList, taking over the local reference. A
					// null Java list comes back as null.
					return global::Android.Runtime.JavaList<global::Com.Prisatix.Android.Window.IOnKeyEventListener>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <java-name>
		/// getTouchEventListeners
		/// </java-name>
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Prisatix.Android.Window.IOnTouchEventListener>? TouchEventListeners {
			[global::Android.Runtime.Register ("getTouchEventListeners", "()Ljava/util/List;", "GetGetTouchEventListenersHandler")]
			get {
				const string __id = "getTouchEventListeners.()Ljava/util/List;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Same conversion as KeyEventListeners, so changes made through the returned
					// IList act on the Java list it wraps.
					return global::Android.Runtime.JavaList<global::Com.Prisatix.Android.Window.IOnTouchEventListener>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}
}
