/*
 * Wraps a Java class whose createSegment method builds a RageTapSegment from a RageTap, an
 * activity name, a Session and an int serverId. .NET code can call it, and Java can reach a
 * managed override of it. Every member uses the static _members table to find the JNI class and
 * method. Outgoing calls convert the string to a temporary Java string and pass object arguments
 * as their handles. Incoming calls enter at n_CreateSegment through the cached delegate, which
 * converts each JNI value back before calling the virtual method.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Ragetap {
	/// <java-name>
	/// com/prisatix/android/agent/events/ragetap/RageTapSegmentFactory
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/ragetap/RageTapSegmentFactory", DoNotGenerateAcw=true)]
	public class RageTapSegmentFactory : global::Java.Lang.Object {
		
		/// <summary>
		/// Holds the delegate for incoming createSegment calls. It is built once, on first request,
		/// by the handler method below.
		/// </summary>
		static Delegate cb_createSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_I;
		/// <summary>
		/// JNI class handle from _members; new hides the base member of that name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points base-class helpers at this Java class's members instead of those of
		/// java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<RageTapSegmentFactory>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's own Java class handle and, with ThresholdType, its managed type; a
		/// subclass that does not override them reports the same values.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<RageTapSegmentFactory>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<RageTapSegmentFactory>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether the wrapper owns
		/// javaReference.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<RageTapSegmentFactory>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		protected RageTapSegmentFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the JNI class name to this type; the name must match the Java class, since every
		/// member here resolves through it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/prisatix/android/agent/events/ragetap/RageTapSegmentFactory", typeof (RageTapSegmentFactory));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<RageTapSegmentFactory>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072:Target parameter argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The parameter of method does not have matching annotations.", Justification = "(TDerived)GetUninitializedObject(Type) only runs if `(TDerived) object` cast is also trimmed away")]
		public unsafe RageTapSegmentFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An existing handle means the wrapper already belongs to a Java object, so the
			// constructor stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() lets a subclass allocate its own Java class; the result is a local
				// reference.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Ownership of that local reference passes to the wrapper before
				// FinishCreateInstance runs the Java ()V constructor on it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The Register attribute on CreateSegment refers to this method by name, and the runtime
		/// uses the delegate it returns for the Java method.
		/// </summary>
		static Delegate GetCreateSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_IHandler ()
		{
			// The cast shapes the delegate as environment, target, three object arguments and an
			// int, returning an object, matching n_CreateSegment.
			if (cb_createSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_I == null)
				cb_createSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLI_L) n_CreateSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_I);
			return cb_createSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_I;
		}

		/// <summary>
		/// Runs when Java calls createSegment on an object with a managed peer. It converts the
		/// arguments and calls the virtual CreateSegment so any override runs.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<RageTapSegmentFactory>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		static IntPtr n_CreateSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_I (IntPtr jnienv, IntPtr native__this, IntPtr native_rageTap, IntPtr native_activityName, IntPtr native_session, int serverId)
		{
			global::Com.Prisatix.Android.Agent.Events.Ragetap.RageTapSegmentFactory __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Ragetap.RageTapSegmentFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Ragetap.Detection.RageTap? rageTap = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTap> (native_rageTap, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a .NET string; DoNotTransfer leaves its reference
			// with the caller.
			string? activityName = global::Android.Runtime.JNIEnv.GetString (native_activityName, JniHandleOwnership.DoNotTransfer);
			// A null reference from Java gives a null argument here, and the ! on the next line
			// does not check it.
			global::Prisatix.Xamarin.Binding.Android.Data.Session? session = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Agent.Events.Ragetap.RageTapSegment __ret = __this.CreateSegment (rageTap!, activityName!, session!, serverId);
			// Returns a new local reference for Java to own; a null segment becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (__ret);
		}

	/// <summary>
	/// Calls the Java createSegment; the name-and-signature string must match the Java method, or
	/// the lookup fails.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<RageTapSegmentFactory>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::Android.Runtime.Register ("createSegment", "(Lcom/prisatix/android/ragetap/detection/RageTap;Ljava/lang/String;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/events/ragetap/RageTapSegment;", "GetCreateSegment_Lcom_prisatix_android_ragetap_detection_RageTap_Ljava_lang_String_Lcom_prisatix_android_agent_data_Session_IHandler")]
		public unsafe virtual global::Com.Prisatix.Android.Agent.Events.Ragetap.RageTapSegment? CreateSegment (global::Com.Prisatix.Android.Ragetap.Detection.RageTap? rageTap, string? activityName, global::Prisatix.Xamarin.Binding.Android.Data.Session? session, int serverId)
		{
			// Creates a Java string as a local reference that this method owns; a null
			// activityName becomes a zero handle.
			IntPtr native_activityName = JNIEnv.NewString (activityName);
			try {
				// There is one slot per Java parameter, filled in the Java signature's order;
				// serverId goes as a plain int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (rageTap == null ? IntPtr.Zero : ((global::Java.Lang.Object) rageTap).Handle);
				__args [1] = new JniArgumentValue (native_activityName);
				__args [2] = new JniArgumentValue (session == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				__args [3] = new JniArgumentValue (serverId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createSegment.(Lcom/prisatix/android/ragetap/detection/RageTap;Ljava/lang/String;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/events/ragetap/RageTapSegment;", this, __args);
				// The returned wrapper takes over the local reference; a null result from Java
				// gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Ragetap.RageTapSegment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary Java string whether the call succeeds or throws.
				JNIEnv.DeleteLocalRef (native_activityName);
				// Keeps the rageTap and session wrappers alive until the call ends, so their
				// handles stay valid while Java uses them.
				GC.KeepAlive (rageTap);
				GC.KeepAlive (session);
			}
		}
	}
}
