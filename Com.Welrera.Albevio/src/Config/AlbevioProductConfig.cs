/*
 * Lets C# code build a product configuration that lives on the Java side, by wrapping a Java class
 * and its builder through JNI. Each method calls the Java method named by its __id string on the
 * wrapped object and wraps any returned reference as a managed peer. Callers create a Builder,
 * chain the cart, fallback and product feed setters, then call Build last. The outer class has no
 * public constructor here, so its instances come from Build or from the runtime wrapping an
 * existing reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config {

	/// <summary>
	/// Register binds this type to the named Java class, and DoNotGenerateAcw means no Java-side
	/// wrapper is made, so it only wraps objects of that existing class.
	/// </summary>
	[Register ("com/welrera/albevio/config/AlbevioProductConfig", DoNotGenerateAcw = true)]
	public sealed class AlbevioProductConfig : Java.Lang.Object {

		/// <summary>
		/// Caches the Java class reference and the method IDs resolved from each __id string; the
		/// nested Builder keeps its own set.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/AlbevioProductConfig", typeof (AlbevioProductConfig));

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
		/// The runtime uses this to wrap an existing Java reference, such as the one Build returns;
		/// transfer says whether the wrapper takes ownership of it.
		/// </summary>
		internal AlbevioProductConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("com/welrera/albevio/config/AlbevioProductConfig$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/AlbevioProductConfig$Builder", typeof (Builder));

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

				// A non-zero handle means the Java object already exists for this peer, so a
				// second one is not created.
				if (Handle != IntPtr.Zero)
					return;

				// These three steps must run in order: create the Java Builder with its
				// no-argument constructor, let SetHandle take ownership of the local reference,
				// then finish construction.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			[Register ("build", "()Lcom/welrera/albevio/config/AlbevioProductConfig;", "")]
			public unsafe AlbevioProductConfig Build ()
			{
				const string __id = "build.()Lcom/welrera/albevio/config/AlbevioProductConfig;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the managed peer, which
				// releases it, so the caller never manages the JNI reference.
				return Java.Lang.Object.GetObject<AlbevioProductConfig> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Returns whatever Builder the Java setter returns, wrapped as a peer, so calls can be
			/// chained; the bool goes in a one-element argument array on the stack.
			/// </summary>
			[Register ("setCartAvailability", "(Z)Lcom/welrera/albevio/config/AlbevioProductConfig$Builder;", "")]
			public unsafe Builder SetCartAvailability (bool isEnabled)
			{
				const string __id = "setCartAvailability.(Z)Lcom/welrera/albevio/config/AlbevioProductConfig$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isEnabled);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return Java.Lang.Object.GetObject<Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("setFallbackAvailability", "(Z)Lcom/welrera/albevio/config/AlbevioProductConfig$Builder;", "")]
			public unsafe Builder SetFallbackAvailability (bool isEnabled)
			{
				const string __id = "setFallbackAvailability.(Z)Lcom/welrera/albevio/config/AlbevioProductConfig$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isEnabled);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return Java.Lang.Object.GetObject<Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("setProductFeed", "(Ljava/util/Map;)Lcom/welrera/albevio/config/AlbevioProductConfig$Builder;", "")]
			public unsafe Builder SetProductFeed (IDictionary<string, IList<Com.Welrera.Albevio.Data.Managers.Product.STRProductItem>> feed)
			{
				const string __id = "setProductFeed.(Ljava/util/Map;)Lcom/welrera/albevio/config/AlbevioProductConfig$Builder;";
				// Converts the managed dictionary into a local reference to a java.util.Map for
				// the Java setter.
				IntPtr native_feed = JavaDictionary<string, IList<Com.Welrera.Albevio.Data.Managers.Product.STRProductItem>>.ToLocalJniHandle (feed);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_feed);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return Java.Lang.Object.GetObject<Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs even if the call throws; KeepAlive stops the managed dictionary from
					// being collected before the Java call is done with it.
					JNIEnv.DeleteLocalRef (native_feed);
					GC.KeepAlive (feed);
				}
			}
		}
	}
}
