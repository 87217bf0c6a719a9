/*
 * Wraps a Java object built from a single token string and lets managed code read that token back.
 * The public constructor creates the Java object, the protected one wraps an existing reference,
 * and the static _members table resolves both the constructor and the getter.
 */
using Android.Runtime;
using Java.Interop;
using System;



namespace Com.Syrilor.Androidsdk
{
	/// <summary>
	/// Managed peer for com/syrilor/androidsdk/QueuePassedInfo, which carries the token issued
	/// once the user has passed the queue.
	/// </summary>
	[global::Android.Runtime.Register("com/syrilor/androidsdk/QueuePassedInfo", DoNotGenerateAcw = true)]
	public class QueuePassedInfo : global::Java.Lang.Object
	{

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
		/// Used by the runtime to wrap an existing Java instance, for example one returned from
		/// another Java call, without running a Java constructor.
		/// </summary>
		protected QueuePassedInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe QueuePassedInfo (string syriLorToken)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java side created this object and activated
			// the peer, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// Local reference for the token, held until the Java constructor returns and freed in
			// the finally block even if that constructor throws.
			IntPtr native_syriLorToken = JNIEnv.NewString (syriLorToken);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_syriLorToken);
				// StartCreateInstance and FinishCreateInstance must use the same
				// "(Ljava/lang/String;)V" signature as the Register attribute. Between them,
				// SetHandle makes this wrapper own the new object's reference.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_syriLorToken);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_getSyriLorToken;
		#pragma warning restore 0169

		/// <summary>
		/// Builds the callback delegate once. The Register attribute on the token getter names this
		/// method, so the runtime can find it when a subclass overrides the getter.
		/// </summary>
		static Delegate GetGetSyriLorTokenHandler ()
		{
			if (cb_getSyriLorToken == null)
				cb_getSyriLorToken = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSyriLorToken);
			return cb_getSyriLorToken;
		}

		/// <summary>
		/// Used when a managed subclass overrides SyriLorToken; the returned string is a new local
		/// reference owned by the Java caller.
		/// </summary>
		static IntPtr n_GetSyriLorToken (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.QueuePassedInfo __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueuePassedInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.SyriLorToken);
		}

		public virtual unsafe string? SyriLorToken {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='QueuePassedInfo']/method[@name='getSyriLorToken' and count(parameter)=0]"
			[Register ("getSyriLorToken", "()Ljava/lang/String;", "GetGetSyriLorTokenHandler")]
			get {
				// The getter's local-reference result is read into a managed string and released
				// by TransferLocalRef in the same call.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSyriLorToken.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Member table keyed by the Java class name; every lookup in this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syrilor/androidsdk/QueuePassedInfo", typeof (QueuePassedInfo));
	}
}
