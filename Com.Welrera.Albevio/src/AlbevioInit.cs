/*
 * Wraps the Java class com/welrera/albevio/AlbevioInit so C# can build one from a string and an
 * AlbevioConfig, read both values back, and ask Java for a copy built from new values. The public
 * constructor creates the Java object through JNI, while the internal one wraps an object Java
 * already holds. Getters and componentN methods call Java non-virtually through the shared
 * _members table and convert each returned reference to a managed string or wrapper.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Welrera.Albevio;
namespace Com.Welrera.Albevio {
	/// <summary>
	/// Setup object pairing a string, read back through AlbevioId or Component1, with a
	/// AlbevioConfig. The componentN methods and Copy follow Kotlin data class form.
	/// </summary>
	[global::Android.Runtime.Register ("com/welrera/albevio/AlbevioInit", DoNotGenerateAcw=true)]
	public sealed class AlbevioInit : global::Java.Lang.Object {
		/// <summary>
		/// JNI handle of the Java class, taken from _members and shared with every other member of
		/// this type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
		/// binds; the Java.Lang.Object base compares them with the runtime type when it chooses how
		/// to dispatch calls.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		internal AlbevioInit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/welrera/albevio/AlbevioInit", typeof (AlbevioInit));

		[Register (".ctor", "(Ljava/lang/String;Lcom/welrera/albevio/config/AlbevioConfig;)V", "")]
		public unsafe AlbevioInit (string p0, global::Com.Welrera.Albevio.Config.AlbevioConfig p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the managed object is being attached to an existing
			// Java instance; returning then keeps a second Java object from being made.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null config reaches Java as a null reference, while the string goes as the new
				// local reference made above.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lcom/welrera/albevio/config/AlbevioConfig;)V", GetType (), __args);
				// The handle is bound between StartCreateInstance and FinishCreateInstance so the
				// managed peer is registered before the Java constructor finishes running.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lcom/welrera/albevio/config/AlbevioConfig;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// KeepAlive holds the config wrapper until the JNI call that used its handle has
				// returned.
				global::System.GC.KeepAlive (p1);
			}
		}

		public unsafe global::Com.Welrera.Albevio.Config.AlbevioConfig Config {
			[Register ("getConfig", "()Lcom/welrera/albevio/config/AlbevioConfig;", "")]
			get {
				const string __id = "getConfig.()Lcom/welrera/albevio/config/AlbevioConfig;";
				// A non-virtual call is enough because the class is sealed; GetObject turns a null
				// Java reference into null.
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.AlbevioConfig> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe string AlbevioId {
			[Register ("getAlbevioId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAlbevioId.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Returns the same value as AlbevioId.
		/// </summary>
		[Register ("component1", "()Ljava/lang/String;", "")]
		public unsafe string Component1 ()
		{
			const string __id = "component1.()Ljava/lang/String;";
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("component2", "()Lcom/welrera/albevio/config/AlbevioConfig;", "")]
		public unsafe global::Com.Welrera.Albevio.Config.AlbevioConfig Component2 ()
		{
			const string __id = "component2.()Lcom/welrera/albevio/config/AlbevioConfig;";
			return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.AlbevioConfig> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Arguments are marshalled as in the constructor, but the Java copy method builds the
		/// result, which comes back wrapped as an AlbevioInit.
		/// </summary>
		[Register ("copy", "(Ljava/lang/String;Lcom/welrera/albevio/config/AlbevioConfig;)Lcom/welrera/albevio/AlbevioInit;", "")]
		public unsafe global::Com.Welrera.Albevio.AlbevioInit Copy (string albevioId, global::Com.Welrera.Albevio.Config.AlbevioConfig config)
		{
			IntPtr native_albevioId = JNIEnv.NewString (albevioId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_albevioId);
				__args [1] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				const string __id = "copy.(Ljava/lang/String;Lcom/welrera/albevio/config/AlbevioConfig;)Lcom/welrera/albevio/AlbevioInit;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.AlbevioInit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the string's local reference is owned here; the config's handle belongs to
				// its wrapper, so that wrapper is kept alive instead of deleted.
				JNIEnv.DeleteLocalRef (native_albevioId);
				global::System.GC.KeepAlive (config);
			}
		}

	}
}
