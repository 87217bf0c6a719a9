/*
 * Wraps a Java configuration-manager object so managed code can turn JSON text, a string-keyed map
 * or a stored JSON string into ServerConfiguration peers, and can serialize a configuration back
 * into a string. Each public method packs its arguments into a stack-allocated JNI argument array
 * and calls the Java method through the static _members table. It then wraps the returned local
 * reference in a managed object and frees any temporary JNI string in a finally block. For each
 * virtual method, a cached static delegate and a lazy handler getter let Java call into a managed
 * subclass override. Those callbacks re-enter the same public virtual member that managed callers
 * use.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Conf
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='ServerConfigurationManager']"
	[Register ("com/prisatix/android/agent/conf/ServerConfigurationManager", DoNotGenerateAcw=true)]
	public class ServerConfigurationManager : global::Java.Lang.Object, global::Prisatix.Xamarin.Binding.Android.Conf.IServerConfigurationParser {
		/// <summary>
		/// Static table shared by all instances. It resolves the Java class by its JNI name and
		/// caches method lookups, so every "name.signature" string passed below must match the Java
		/// declaration exactly, or the lookup fails when the call is made.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/conf/ServerConfigurationManager", typeof (ServerConfigurationManager));

		/// <summary>
		/// Raw JNI handle of the Java class held by _members. It belongs to the class, not to any
		/// single instance.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the shared table so the runtime's own member lookups for this type go
			// through the same cached class.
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
		/// Used when the runtime wraps a Java object that already exists. The transfer value
		/// decides whether this wrapper takes over the reference or leaves it with the caller.
		/// </summary>
		protected ServerConfigurationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='ServerConfigurationManager']/constructor[@name='ServerConfigurationManager' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ServerConfigurationManager (string appIdEncoded) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the runtime is activating this object for an existing
			// Java instance, so a second Java object must not be created here.
			if (Handle != IntPtr.Zero)
				return;
			// NewString yields a local reference that is only valid during this call. The finally
			// block deletes it whether or not construction throws.
			IntPtr native_appIdEncoded = JNIEnv.NewString (appIdEncoded);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_appIdEncoded);
				// StartCreateInstance receives the runtime type, so a managed subclass gets an
				// instance of its matching Java class. In that case the Java constructor runs in
				// FinishCreateInstance, after SetHandle, so callbacks made during construction can
				// already reach this peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				// TransferLocalRef makes the wrapper take ownership of the local reference and
				// keep its own lasting handle instead.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_appIdEncoded);
			}
		}

		/// <summary>
		/// Delegate for Java-to-managed calls of fromJSON. It is created on first request and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_fromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on FromJSON. The runtime asks for it when a managed
		/// subclass is registered with Java.
		/// </summary>
		static Delegate GetFromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_Handler ()
		{
			if (cb_fromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_ == null)
				cb_fromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_FromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_);
			return cb_fromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point when Java invokes fromJSON on an object whose managed type overrides
		/// FromJSON. The incoming references are looked up with DoNotTransfer because Java still
		/// owns them. The JSON is read into a managed string, the virtual method runs, and its
		/// result goes back as a new local reference.
		/// </summary>
		static IntPtr n_FromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_oldServerConfig, IntPtr native_json)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfigurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var oldServerConfig = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (native_oldServerConfig, JniHandleOwnership.DoNotTransfer);
			string json = JNIEnv.GetString (native_json, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FromJSON (oldServerConfig, json));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='ServerConfigurationManager']/method[@name='fromJSON' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.agent.conf.ServerConfiguration'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJSON", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;Ljava/lang/String;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", "GetFromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_Handler")]
		public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration FromJSON (global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration oldServerConfig, string json)
		{
			// Converts json into a temporary Java string. The finally block deletes it even if the
			// Java call throws.
			IntPtr native_json = JNIEnv.NewString (json);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null oldServerConfig is passed to Java as a null reference rather than failing
				// here, so how null is treated is decided by the Java method.
				__args [0] = new JniArgumentValue (oldServerConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) oldServerConfig).Handle);
				__args [1] = new JniArgumentValue (native_json);
				// InvokeVirtualObjectMethod dispatches virtually when this is exactly the bound
				// type. For a managed subclass it calls the Java implementation non-virtually, so
				// an override that calls base.FromJSON does not loop back into itself through the
				// callback.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("fromJSON.(Lcom/prisatix/android/agent/conf/ServerConfiguration;Ljava/lang/String;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", this, __args);
				// The wrapper takes over the returned local reference, so no separate delete is
				// needed here.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_json);
				// Keeps the managed peer reachable until the Java call has returned, so a
				// collection cannot release its handle while Java is still using it.
				GC.KeepAlive (oldServerConfig);
			}
		}

		static Delegate cb_fromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_;
#pragma warning disable 0169
		static Delegate GetFromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_Handler ()
		{
			if (cb_fromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_ == null)
				cb_fromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_FromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_);
			return cb_fromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_;
		}

		/// <summary>
		/// Java-side entry for fromMap overrides. The incoming map is wrapped as a string-to-string
		/// dictionary view, and the mode is wrapped as an existing peer; neither takes ownership of
		/// the reference.
		/// </summary>
		static IntPtr n_FromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_keyValueConfig, IntPtr native_agentMode)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfigurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var keyValueConfig = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_keyValueConfig, JniHandleOwnership.DoNotTransfer);
			var agentMode = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.AgentMode> (native_agentMode, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FromMap (keyValueConfig, agentMode));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='ServerConfigurationManager']/method[@name='fromMap' and count(parameter)=2 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='com.prisatix.android.agent.conf.AgentMode']]"
		[Register ("fromMap", "(Ljava/util/Map;Lcom/prisatix/android/agent/conf/AgentMode;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", "GetFromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_Handler")]
		public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration FromMap (global::System.Collections.Generic.IDictionary<string, string> keyValueConfig, global::Prisatix.Xamarin.Binding.Android.Conf.AgentMode agentMode)
		{
			// Builds a Java map handle from the dictionary. It is a local reference, so it is
			// deleted in the finally block after the call.
			IntPtr native_keyValueConfig = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (keyValueConfig);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_keyValueConfig);
				// As with FromJSON, a null agentMode reaches Java as a null reference.
				__args [1] = new JniArgumentValue (agentMode == null ? IntPtr.Zero : ((global::Java.Lang.Object) agentMode).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("fromMap.(Ljava/util/Map;Lcom/prisatix/android/agent/conf/AgentMode;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_keyValueConfig);
				// Both managed arguments stay reachable until the Java call has finished, for the
				// same reason as in FromJSON.
				GC.KeepAlive (keyValueConfig);
				GC.KeepAlive (agentMode);
			}
		}

		static Delegate cb_fromMemory_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetFromMemory_Ljava_lang_String_Handler ()
		{
			if (cb_fromMemory_Ljava_lang_String_ == null)
				cb_fromMemory_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_FromMemory_Ljava_lang_String_);
			return cb_fromMemory_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-side entry for fromMemory overrides. Only the JSON string is converted before the
		/// managed override runs.
		/// </summary>
		static IntPtr n_FromMemory_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_json)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfigurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string json = JNIEnv.GetString (native_json, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FromMemory (json));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='ServerConfigurationManager']/method[@name='fromMemory' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("fromMemory", "(Ljava/lang/String;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", "GetFromMemory_Ljava_lang_String_Handler")]
		public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration FromMemory (string json)
		{
			// Same marshaling as FromJSON but with only the JSON string. No managed peer is
			// passed, so nothing needs GC.KeepAlive.
			IntPtr native_json = JNIEnv.NewString (json);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("fromMemory.(Ljava/lang/String;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_json);
			}
		}

		static Delegate cb_generateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
#pragma warning disable 0169
		static Delegate GetGenerateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Handler ()
		{
			if (cb_generateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_ == null)
				cb_generateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GenerateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_);
			return cb_generateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_;
		}

		/// <summary>
		/// Java-side entry for generateStorableConfiguration overrides. The configuration peer is
		/// looked up without taking ownership.
		/// </summary>
		static IntPtr n_GenerateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serverConfig)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfigurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var serverConfig = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration> (native_serverConfig, JniHandleOwnership.DoNotTransfer);
			// Java expects a new local reference as the return value, so the managed string is
			// converted with NewString and Java takes ownership of it.
			return JNIEnv.NewString (__this.GenerateStorableConfiguration (serverConfig));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='ServerConfigurationManager']/method[@name='generateStorableConfiguration' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.conf.ServerConfiguration']]"
		[Register ("generateStorableConfiguration", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;)Ljava/lang/String;", "GetGenerateStorableConfiguration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Handler")]
		public virtual unsafe string GenerateStorableConfiguration (global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration serverConfig)
		{
			// No temporary JNI reference is created here, so the finally block only keeps
			// serverConfig alive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (serverConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) serverConfig).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("generateStorableConfiguration.(Lcom/prisatix/android/agent/conf/ServerConfiguration;)Ljava/lang/String;", this, __args);
				// GetString with TransferLocalRef copies the Java string into a managed string and
				// then releases the returned local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (serverConfig);
			}
		}

	}
}
