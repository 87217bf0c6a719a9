/*
 * Exposes the Java enum com/welrera/albevio/StoryGroupType to C#, with six constants read as
 * static properties plus CustomName, ValueOf and Values. Each property reads its Java static field
 * through the shared _members table and wraps the result, so no managed field holds the constants.
 * Lookups by name use the Java constant names, which mix styles: Ad, AUTOMATED_SHOPPABLE, Default,
 * Live, MomentsBlock and MomentsDefault.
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
	[global::Android.Runtime.Register ("com/welrera/albevio/StoryGroupType", DoNotGenerateAcw=true)]
	public sealed class StoryGroupType : global::Java.Lang.Enum {

		[global::Android.Runtime.Register ("Ad")] public static global::Com.Welrera.Albevio.StoryGroupType Ad {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupType> (_members.StaticFields.GetObjectValue ("Ad.Lcom/welrera/albevio/StoryGroupType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The managed name AutomatedShoppable differs from the Java field AUTOMATED_SHOPPABLE; the
		/// field key and ValueOf both need the Java spelling.
		/// </summary>
		[global::Android.Runtime.Register ("AUTOMATED_SHOPPABLE")] public static global::Com.Welrera.Albevio.StoryGroupType AutomatedShoppable {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupType> (_members.StaticFields.GetObjectValue ("AUTOMATED_SHOPPABLE.Lcom/welrera/albevio/StoryGroupType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("Default")] public static global::Com.Welrera.Albevio.StoryGroupType Default {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupType> (_members.StaticFields.GetObjectValue ("Default.Lcom/welrera/albevio/StoryGroupType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("Live")] public static global::Com.Welrera.Albevio.StoryGroupType Live {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupType> (_members.StaticFields.GetObjectValue ("Live.Lcom/welrera/albevio/StoryGroupType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("MomentsBlock")] public static global::Com.Welrera.Albevio.StoryGroupType MomentsBlock {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupType> (_members.StaticFields.GetObjectValue ("MomentsBlock.Lcom/welrera/albevio/StoryGroupType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("MomentsDefault")] public static global::Com.Welrera.Albevio.StoryGroupType MomentsDefault {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupType> (_members.StaticFields.GetObjectValue ("MomentsDefault.Lcom/welrera/albevio/StoryGroupType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// JNI class handle from _members, shared by all members of this type.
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
		/// Reported to the Java.Lang.Object base, which compares them with the runtime type to
		/// decide between virtual and non-virtual calls; because the class is sealed, the runtime
		/// type always equals ThresholdType.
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
		/// <summary>
		/// Called by the runtime when it wraps a constant Java hands back, as in the static
		/// properties and Values.
		/// </summary>
		internal StoryGroupType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Keys such as "Ad.Lcom/welrera/albevio/StoryGroupType;" pair a Java member name with its
		/// JNI signature, and _members resolves them against this class path.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/welrera/albevio/StoryGroupType", typeof (StoryGroupType));
		/// <summary>
		/// Calls the Java getCustomName on this constant; GetString turns a null Java string into
		/// null.
		/// </summary>
		public unsafe string CustomName {
			[Register ("getCustomName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCustomName.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/welrera/albevio/StoryGroupType;", "")]
		public static unsafe global::Com.Welrera.Albevio.StoryGroupType ValueOf (string p0)
		{
			// Example: ValueOf("AUTOMATED_SHOPPABLE") gives AutomatedShoppable, but
			// ValueOf("AutomatedShoppable") matches nothing, because Java's Enum.valueOf compares
			// against the exact constant name and throws when none matches.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/welrera/albevio/StoryGroupType;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleted in finally so the local reference is released even when valueOf throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("values", "()[Lcom/welrera/albevio/StoryGroupType;", "")]
		public static unsafe global::Com.Welrera.Albevio.StoryGroupType[] Values ()
		{
			// GetArray copies the Java array into a managed array of wrappers, in the order Java's
			// values returns them.
			return (global::Com.Welrera.Albevio.StoryGroupType[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/welrera/albevio/StoryGroupType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Welrera.Albevio.StoryGroupType));
		}

	}
}
