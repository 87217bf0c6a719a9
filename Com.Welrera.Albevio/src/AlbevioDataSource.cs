/*
 * Exposes the Java enum com/welrera/albevio/AlbevioDataSource to C# through JNI, with its two
 * constants, API and Local, read as static properties. Every member goes through the shared
 * _members table, which resolves Java fields and methods by a "name.signature" key. Each Java
 * reference that comes back is handed to GetObject, GetString or GetArray with TransferLocalRef,
 * so the wrapper takes over the local reference and releases it. ValueOf and Values are the enum's
 * standard lookups, and Value calls the Java getValue on one constant.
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
	[global::Android.Runtime.Register ("com/welrera/albevio/AlbevioDataSource", DoNotGenerateAcw=true)]
	public sealed class AlbevioDataSource : global::Java.Lang.Enum {

		/// <summary>
		/// Each read fetches the static field API from Java again instead of holding it in a
		/// managed field; the text after the dot is the field's JNI type signature.
		/// </summary>
		[global::Android.Runtime.Register ("API")] public static global::Com.Welrera.Albevio.AlbevioDataSource Api {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.AlbevioDataSource> (_members.StaticFields.GetObjectValue ("API.Lcom/welrera/albevio/AlbevioDataSource;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("Local")] public static global::Com.Welrera.Albevio.AlbevioDataSource Local {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.AlbevioDataSource> (_members.StaticFields.GetObjectValue ("Local.Lcom/welrera/albevio/AlbevioDataSource;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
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
		/// <summary>
		/// Used by the runtime to wrap a Java reference that already exists; transfer says whether
		/// the wrapper takes ownership of that reference.
		/// </summary>
		internal AlbevioDataSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Created once for the type and shared by every member; the class path must match the Java
		/// class exactly for the field and method keys to resolve.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/welrera/albevio/AlbevioDataSource", typeof (AlbevioDataSource));
		public unsafe string Value {
			[Register ("getValue", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getValue.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/welrera/albevio/AlbevioDataSource;", "")]
		public static unsafe global::Com.Welrera.Albevio.AlbevioDataSource ValueOf (string p0)
		{
			// Example: ValueOf("API") returns the same constant as Api, because the registered
			// field names are the Java constant names; a name with no matching constant makes
			// Java's Enum.valueOf throw.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/welrera/albevio/AlbevioDataSource;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.AlbevioDataSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The Java string serves only as a call argument, so its local reference is
				// dropped here even when valueOf throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("values", "()[Lcom/welrera/albevio/AlbevioDataSource;", "")]
		public static unsafe global::Com.Welrera.Albevio.AlbevioDataSource[] Values ()
		{
			// Each call asks Java for the constants and copies them into a new managed array of
			// wrappers.
			return (global::Com.Welrera.Albevio.AlbevioDataSource[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/welrera/albevio/AlbevioDataSource;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Welrera.Albevio.AlbevioDataSource));
		}

	}
}
