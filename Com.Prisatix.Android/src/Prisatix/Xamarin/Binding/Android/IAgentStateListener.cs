using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android {

	[global::Android.Runtime.Register ("com/prisatix/android/agent/AgentStateListener", "", "Prisatix.Xamarin.Binding.Android.IAgentStateListenerInvoker")]
	public partial interface IAgentStateListener : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("onAgentStarted", "(Landroid/app/Application;Lcom/prisatix/android/agent/conf/Configuration;Lcom/prisatix/android/agent/conf/ServerConfiguration;Lcom/prisatix/android/agent/conf/PrivacyRules;)V", "GetOnAgentStarted_Landroid_app_Application_Lcom_prisatix_android_agent_conf_Configuration_Lcom_prisatix_android_agent_conf_ServerConfiguration_Lcom_prisatix_android_agent_conf_PrivacyRules_Handler:Prisatix.Xamarin.Binding.Android.IAgentStateListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnAgentStarted (global::Android.App.Application p0, global::Prisatix.Xamarin.Binding.Android.Conf.Configuration p1, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p2, global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules p3);

		[global::Android.Runtime.Register ("onNewSessionStarted", "(Lcom/prisatix/android/agent/data/Session;I)V", "GetOnNewSessionStarted_Lcom_prisatix_android_agent_data_Session_IHandler:Prisatix.Xamarin.Binding.Android.IAgentStateListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnNewSessionStarted (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, int p1);

		[global::Android.Runtime.Register ("onServerConfigurationChanged", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;)V", "GetOnServerConfigurationChanged_Lcom_prisatix_android_agent_conf_ServerConfiguration_Handler:Prisatix.Xamarin.Binding.Android.IAgentStateListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnServerConfigurationChanged (global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p0);

		[global::Android.Runtime.Register ("onServerIdForceChanged", "(I)V", "GetOnServerIdForceChanged_IHandler:Prisatix.Xamarin.Binding.Android.IAgentStateListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnServerIdForceChanged (int p0);

		[global::Android.Runtime.Register ("onSessionStatusChanged", "(Lcom/prisatix/android/agent/data/Session;Lcom/prisatix/android/agent/conf/ServerConfiguration;)V", "GetOnSessionStatusChanged_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_agent_conf_ServerConfiguration_Handler:Prisatix.Xamarin.Binding.Android.IAgentStateListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnSessionStatusChanged (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p1);
	}

	// event args for com.prisatix.android.agent.AgentStateListener.agentStarted
	public partial class AgentStartedEventArgs : global::System.EventArgs {

		public AgentStartedEventArgs (global::Android.App.Application p0, global::Prisatix.Xamarin.Binding.Android.Conf.Configuration p1, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p2, global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules p3)
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
			this.p3 = p3;
		}

		global::Android.App.Application p0;
		public global::Android.App.Application P0 {
			get { return p0; }
		}

		global::Prisatix.Xamarin.Binding.Android.Conf.Configuration p1;
		public global::Prisatix.Xamarin.Binding.Android.Conf.Configuration P1 {
			get { return p1; }
		}

		global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p2;
		public global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration P2 {
			get { return p2; }
		}

		global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules p3;
		public global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules P3 {
			get { return p3; }
		}
	}

	// event args for com.prisatix.android.agent.AgentStateListener.newSessionStarted
	public partial class NewSessionStartedEventArgs : global::System.EventArgs {

		public NewSessionStartedEventArgs (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, int p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Prisatix.Xamarin.Binding.Android.Data.Session p0;
		public global::Prisatix.Xamarin.Binding.Android.Data.Session P0 {
			get { return p0; }
		}

		int p1;
		public int P1 {
			get { return p1; }
		}
	}

	// event args for com.prisatix.android.agent.AgentStateListener.serverConfigurationChanged
	public partial class ServerConfigurationChangedEventArgs : global::System.EventArgs {

		public ServerConfigurationChangedEventArgs (global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p0)
		{
			this.p0 = p0;
		}

		global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p0;
		public global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration P0 {
			get { return p0; }
		}
	}

	// event args for com.prisatix.android.agent.AgentStateListener.serverIdForceChanged
	public partial class ServerIdForceChangedEventArgs : global::System.EventArgs {

		public ServerIdForceChangedEventArgs (int p0)
		{
			this.p0 = p0;
		}

		int p0;
		public int P0 {
			get { return p0; }
		}
	}

	// event args for com.prisatix.android.agent.AgentStateListener.sessionStatusChanged
	public partial class SessionStatusChangedEventArgs : global::System.EventArgs {

		public SessionStatusChangedEventArgs (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Prisatix.Xamarin.Binding.Android.Data.Session p0;
		public global::Prisatix.Xamarin.Binding.Android.Data.Session P0 {
			get { return p0; }
		}

		global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p1;
		public global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration P1 {
			get { return p1; }
		}
	}
}
