/*
 * Lets C# code build and copy a share configuration held on the Java side, by wrapping a Java
 * class and its builder through JNI. Each method turns its string arguments into Java strings,
 * calls the Java method named by its __id string on the wrapped object, deletes those strings, and
 * wraps the returned object as a managed peer. Callers create a Builder, set the share URL and
 * Facebook app ID, then call Build. Copy calls the Java copy method on an existing configuration
 * with a URL and an app ID, and returns the configuration the Java side gives back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config {

	[Register ("com/welrera/albevio/config/AlbevioShareConfig", DoNotGenerateAcw = true)]
	public sealed class AlbevioShareConfig : Java.Lang.Object {

		/// <summary>
		/// Holds the Java class reference and the method IDs resolved from this class's __id
		/// strings; the nested Builder keeps a separate set.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/AlbevioShareConfig", typeof (AlbevioShareConfig));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This is the only constructor shown, and it is internal and wraps an existing Java
		/// reference, so managed code gets instances from Build or Copy.
		/// </summary>
		internal AlbevioShareConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("copy", "(Ljava/lang/String;Ljava/lang/String;)Lcom/welrera/albevio/config/AlbevioShareConfig;", "")]
		public unsafe AlbevioShareConfig Copy (string url, string facebookAppID)
		{
			const string __id = "copy.(Ljava/lang/String;Ljava/lang/String;)Lcom/welrera/albevio/config/AlbevioShareConfig;";
			// Both Java strings are created before the try, and the finally block deletes both
			// even when the call throws, because JNI local references have limited capacity.
			IntPtr native_url = JNIEnv.NewString (url);
			IntPtr native_facebookAppID = JNIEnv.NewString (facebookAppID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_url);
				__args [1] = new JniArgumentValue (native_facebookAppID);
				// The order of __args must match the (String, String) signature, with url first
				// and the app ID second.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return Java.Lang.Object.GetObject<AlbevioShareConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
				JNIEnv.DeleteLocalRef (native_facebookAppID);
			}
		}

		/// <summary>
		/// Register ties this Builder to the nested Java class, and it keeps its own _members,
		/// separate from the outer class.
		/// </summary>
		[Register ("com/welrera/albevio/config/AlbevioShareConfig$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/AlbevioShareConfig$Builder", typeof (Builder));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[DebuggerBrowsable (DebuggerBrowsableState.Never)]
			[EditorBrowsable (EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[DebuggerBrowsable (DebuggerBrowsableState.Never)]
			[EditorBrowsable (EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[DebuggerBrowsable (DebuggerBrowsableState.Never)]
			[EditorBrowsable (EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "()V";

				// A non-zero handle means the Java object already exists for this peer, so no
				// second one is created.
				if (Handle != IntPtr.Zero)
					return;

				// These steps must run in this order: create the Java object with its no-argument
				// constructor, let this wrapper own the returned local reference, then finish
				// construction.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			[Register ("build", "()Lcom/welrera/albevio/config/AlbevioShareConfig;", "")]
			public unsafe AlbevioShareConfig Build ()
			{
				const string __id = "build.()Lcom/welrera/albevio/config/AlbevioShareConfig;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The returned local reference is handed to the new managed peer, which releases
				// it.
				return Java.Lang.Object.GetObject<AlbevioShareConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("setFacebookAppID", "(Ljava/lang/String;)Lcom/welrera/albevio/config/AlbevioShareConfig$Builder;", "")]
			public unsafe Builder SetFacebookAppID (string id)
			{
				const string __id = "setFacebookAppID.(Ljava/lang/String;)Lcom/welrera/albevio/config/AlbevioShareConfig$Builder;";
				// The id lives as a Java local reference only for this call and is deleted in
				// finally whether or not the setter throws.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_id);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return Java.Lang.Object.GetObject<Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_id);
				}
			}

			[Register ("setShareUrl", "(Ljava/lang/String;)Lcom/welrera/albevio/config/AlbevioShareConfig$Builder;", "")]
			public unsafe Builder SetShareUrl (string url)
			{
				const string __id = "setShareUrl.(Ljava/lang/String;)Lcom/welrera/albevio/config/AlbevioShareConfig$Builder;";
				IntPtr native_url = JNIEnv.NewString (url);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_url);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					// Wraps the Builder the Java setter returns, so SetShareUrl and
					// SetFacebookAppID can be chained before Build.
					return Java.Lang.Object.GetObject<Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_url);
				}
			}
		}
	}
}
