/*
 * Lets managed code call the five methods of a Java object that implements the listener interface,
 * and supplies static entry points through which Java calls reach a managed implementation.
 * Outbound, each public method looks up its Java method ID on first use from a per-instance class
 * reference, packs its arguments into a stack array of JValue, and calls CallVoidMethod on the
 * wrapped handle. Inbound, each Get...Handler method builds and caches a delegate for a static n_
 * method, which turns raw JNI references back into managed objects and forwards to the interface
 * method. The constructor validates the handle and takes a global class reference, which Dispose
 * releases.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java callable wrapper is produced for this type; the
	/// registered name is the existing Java interface it binds to.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/prisatix/android/agent/AgentStateListener", DoNotGenerateAcw=true)]
	internal class IAgentStateListenerInvoker : Java.Lang.Object, global::Prisatix.Xamarin.Binding.Android.IAgentStateListener {
		/// <summary>
		/// Global reference to the runtime class of the wrapped object, created in the constructor
		/// and freed in Dispose. Every method-ID lookup below resolves against it, so it must be
		/// non-zero before any public listener method runs.
		/// </summary>
		IntPtr class_ref;



			/// <summary>
			/// Handle of the Java interface class, taken from the shared _members table; Validate
			/// uses it for its instance-of test.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the wrapped object's actual runtime class, not the interface class, to the
			/// base Java.Lang.Object.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		/// <summary>
		/// Resolves a handle to a managed IAgentStateListener; transfer states whether the
		/// reference is handed over. The new keyword hides the GetObject inherited from
		/// Java.Lang.Object.
		/// </summary>
		public static new global::Prisatix.Xamarin.Binding.Android.IAgentStateListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.IAgentStateListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor call, before any instance field is set, so it can use
		/// only static state. A handle whose object does not implement the Java interface raises
		/// InvalidCastException naming its actual class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.agent.AgentStateListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference and zeroes the field, so a repeated Dispose skips
		/// DeleteGlobalRef; the base dispose runs last.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first, so an unsuitable handle throws before the base constructor takes
		/// ownership of it according to transfer.
		/// </summary>
		public IAgentStateListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. The reference is promoted to a global one that lives as long as this
			// instance, and the local one is deleted at once to free its slot.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}
		/// <summary>
		/// Delegate for the inbound onAgentStarted path; it is static, so one delegate serves every
		/// instance.
		/// </summary>
		static Delegate cb_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns the cached one afterwards. The cast
		/// to _JniMarshal_PPLLLL_V chooses a delegate shape matching the n_ method below: pointers
		/// for the JNI environment and receiver, four object references, and no return value.
		/// </summary>
		static Delegate GetOnAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_Handler ()
		{
			if (cb_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_ == null)
				cb_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_OnAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_);
			return cb_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_;
		}

		/// <summary>
		/// Entry point for a Java call to onAgentStarted. Every argument arrives as a raw reference
		/// and is converted with DoNotTransfer, so those references stay owned by the JNI caller
		/// and nothing here deletes them.
		/// </summary>
		static void n_OnAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			// Resolves the receiver to the managed object registered for it, so the call reaches
			// whatever managed implementation backs that Java object.
			global::Prisatix.Xamarin.Binding.Android.IAgentStateListener __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.IAgentStateListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The ! operator only quiets nullable analysis and adds no runtime check, so a null
			// Java argument reaches OnAgentStarted as whatever GetObject returns for it.
			global::Android.App.Application p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Prisatix.Xamarin.Binding.Android.Conf.Configuration p1 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.Configuration> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p2 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules p3 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules> (native_p3, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnAgentStarted (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero until the first OnAgentStarted call on this instance fills it from class_ref; later
		/// calls skip the lookup.
		/// </summary>
		IntPtr id_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_;
		public unsafe void OnAgentStarted (global::Android.App.Application p0, global::Prisatix.Xamarin.Binding.Android.Conf.Configuration p1, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p2, global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules p3)
		{
			// The signature lists the four parameter types in declaration order, with V for a void
			// return. It must match the Java declaration exactly, or GetMethodID finds no method.
			if (id_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_ == IntPtr.Zero)
				id_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_ = JNIEnv.GetMethodID (class_ref, "onAgentStarted", "(Landroid/app/Application;Lcom/prisatix/android/agent/conf/Configuration;Lcom/prisatix/android/agent/conf/ServerConfiguration;Lcom/prisatix/android/agent/conf/PrivacyRules;)V");
			// stackalloc keeps the four-slot array on the stack, which is why the method is
			// unsafe; the array is gone when the method returns. Slot order must follow the
			// signature order.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			// The call goes through the wrapped object's handle, so the Java object's own
			// implementation of onAgentStarted runs.
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_, __args);
		}

		static Delegate cb_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLI_V fits the receiver pair plus one object reference and one int,
		/// matching n_OnNewSessionStarted below.
		/// </summary>
		static Delegate GetOnNewSessionStarted_Lcom_prisatix_android_agent_data_Session_IHandler ()
		{
			if (cb_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I == null)
				cb_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I);
			return cb_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I;
		}

		/// <summary>
		/// The int p1 arrives by value and is passed through unchanged; only the Session reference
		/// needs GetObject.
		/// </summary>
		static void n_OnNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Prisatix.Xamarin.Binding.Android.IAgentStateListener __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.IAgentStateListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.Data.Session p0 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnNewSessionStarted (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I;
		public unsafe void OnNewSessionStarted (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, int p1)
		{
			// The signature "(Lcom/prisatix/android/agent/data/Session;I)V" takes a Session and an
			// int and returns void.
			if (id_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I == IntPtr.Zero)
				id_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I = JNIEnv.GetMethodID (class_ref, "onNewSessionStarted", "(Lcom/prisatix/android/agent/data/Session;I)V");
			// Two slots, filled in signature order: the Session reference, then the int.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onNewSessionStarted_Lcom_prisatix_android_agent_data_Session_I, __args);
		}

		static Delegate cb_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPL_V covers the receiver pair plus a single object reference.
		/// </summary>
		static Delegate GetOnServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_Handler ()
		{
			if (cb_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_ == null)
				cb_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_);
			return cb_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
		}

		static void n_OnServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Prisatix.Xamarin.Binding.Android.IAgentStateListener __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.IAgentStateListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Same DoNotTransfer conversion as the other entry points; the ServerConfiguration
			// reference is left to the caller.
			global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p0 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnServerConfigurationChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
		public unsafe void OnServerConfigurationChanged (global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p0)
		{
			if (id_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_ == IntPtr.Zero)
				id_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_ = JNIEnv.GetMethodID (class_ref, "onServerConfigurationChanged", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;)V");
			// One slot for the single ServerConfiguration argument.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_, __args);
		}

		static Delegate cb_onServerIdForceChanged_I;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPI_V takes the receiver pair and one int, with no object references to
		/// convert.
		/// </summary>
		static Delegate GetOnServerIdForceChanged_IHandler ()
		{
			if (cb_onServerIdForceChanged_I == null)
				cb_onServerIdForceChanged_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnServerIdForceChanged_I);
			return cb_onServerIdForceChanged_I;
		}

		/// <summary>
		/// Only the receiver needs resolving; the int is forwarded as received.
		/// </summary>
		static void n_OnServerIdForceChanged_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Prisatix.Xamarin.Binding.Android.IAgentStateListener __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.IAgentStateListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnServerIdForceChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onServerIdForceChanged_I;
		public unsafe void OnServerIdForceChanged (int p0)
		{
			// "(I)V" declares one int parameter and a void return.
			if (id_onServerIdForceChanged_I == IntPtr.Zero)
				id_onServerIdForceChanged_I = JNIEnv.GetMethodID (class_ref, "onServerIdForceChanged", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onServerIdForceChanged_I, __args);
		}

		static Delegate cb_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLL_V takes the receiver pair and two object references, Session then
		/// ServerConfiguration.
		/// </summary>
		static Delegate GetOnSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_Handler ()
		{
			if (cb_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_ == null)
				cb_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_);
			return cb_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
		}

		/// <summary>
		/// Both references are converted with DoNotTransfer, in the same order as the Java
		/// signature, before forwarding.
		/// </summary>
		static void n_OnSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Prisatix.Xamarin.Binding.Android.IAgentStateListener __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.IAgentStateListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.Data.Session p0 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p1 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnSessionStatusChanged (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
		public unsafe void OnSessionStatusChanged (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p1)
		{
			if (id_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_ == IntPtr.Zero)
				id_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_ = JNIEnv.GetMethodID (class_ref, "onSessionStatusChanged", "(Lcom/prisatix/android/agent/data/Session;Lcom/prisatix/android/agent/conf/ServerConfiguration;)V");
			// Slot 0 holds the Session and slot 1 the ServerConfiguration, following the signature
			// order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_, __args);
		}

		/// <summary>
		/// Shared peer-members table built from the Java interface name and this type.
		/// java_class_ref, JniPeerMembers and ThresholdType all read it, so the name must match the
		/// RegisterAttribute string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/AgentStateListener", typeof (IAgentStateListenerInvoker));
	}
}

#pragma warning restore 1591
