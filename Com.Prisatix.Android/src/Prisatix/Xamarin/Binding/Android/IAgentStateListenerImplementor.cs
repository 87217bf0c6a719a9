/*
 * Relays five Java listener callbacks to optional managed EventHandler fields, one field per
 * callback. The constructor creates the matching Java peer object through JNI. Each callback reads
 * its handler field once, packs its arguments into an event-args object, and raises it with the
 * stored sender as the source rather than this object.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Prisatix.Xamarin.Binding.Android {
	/// <summary>
	/// The registered Java type name is the class that the constructor instantiates through JNI, so
	/// the two strings must stay identical.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/com/prisatix/android/agent/AgentStateListenerImplementor")]
	internal sealed class IAgentStateListenerImplementor : global::Java.Lang.Object, global::Prisatix.Xamarin.Binding.Android.IAgentStateListener {

		/// <summary>
		/// Passed as the sender of every raised event; nothing after construction replaces it.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance allocates the Java object using the no-argument signature "()V", and
		/// TransferLocalRef hands the returned local reference to this wrapper.
		/// </summary>
		public IAgentStateListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/prisatix/android/agent/AgentStateListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			// Runs the Java constructor on the handle the base constructor stored; this "()V" must
			// match the one given to StartCreateInstance.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<AgentStartedEventArgs>? OnAgentStartedHandler;
		public void OnAgentStarted (global::Android.App.Application p0, global::Prisatix.Xamarin.Binding.Android.Conf.Configuration p1, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p2, global::Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules p3)
		{
			// Copying the field to a local first means a handler removed by another thread between
			// the null test and the call cannot cause a NullReferenceException. With no handler
			// attached, the callback is dropped silently.
			EventHandler<AgentStartedEventArgs>? handler = this.OnAgentStartedHandler;
			if (handler != null)
				handler (this.sender, new AgentStartedEventArgs (p0, p1, p2, p3));
		}

		public EventHandler<NewSessionStartedEventArgs>? OnNewSessionStartedHandler;
		public void OnNewSessionStarted (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, int p1)
		{
			EventHandler<NewSessionStartedEventArgs>? handler = this.OnNewSessionStartedHandler;
			if (handler != null)
				handler (this.sender, new NewSessionStartedEventArgs (p0, p1));
		}

		public EventHandler<ServerConfigurationChangedEventArgs>? OnServerConfigurationChangedHandler;
		public void OnServerConfigurationChanged (global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p0)
		{
			EventHandler<ServerConfigurationChangedEventArgs>? handler = this.OnServerConfigurationChangedHandler;
			if (handler != null)
				handler (this.sender, new ServerConfigurationChangedEventArgs (p0));
		}

		public EventHandler<ServerIdForceChangedEventArgs>? OnServerIdForceChangedHandler;
		public void OnServerIdForceChanged (int p0)
		{
			EventHandler<ServerIdForceChangedEventArgs>? handler = this.OnServerIdForceChangedHandler;
			if (handler != null)
				handler (this.sender, new ServerIdForceChangedEventArgs (p0));
		}

		public EventHandler<SessionStatusChangedEventArgs>? OnSessionStatusChangedHandler;
		public void OnSessionStatusChanged (global::Prisatix.Xamarin.Binding.Android.Data.Session p0, global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration p1)
		{
			EventHandler<SessionStatusChangedEventArgs>? handler = this.OnSessionStatusChangedHandler;
			if (handler != null)
				handler (this.sender, new SessionStatusChangedEventArgs (p0, p1));
		}

		/// <summary>
		/// Returns true only when all five handler fields are null; an instance with just
		/// OnServerIdForceChangedHandler set yields false.
		/// </summary>
		internal static bool __IsEmpty (IAgentStateListenerImplementor value)
		{
			return
				value.OnAgentStartedHandler == null &&
				value.OnNewSessionStartedHandler == null &&
				value.OnServerConfigurationChangedHandler == null &&
				value.OnServerIdForceChangedHandler == null &&
				value.OnSessionStatusChangedHandler == null;
		}
	}
}

#pragma warning restore 1591
