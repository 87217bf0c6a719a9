/*
 * Wraps a Java session-split settings object and its nested builder. The outer class is sealed and
 * has only an internal constructor, so its managed instances only wrap Java objects handed back by
 * calls such as Builder.Build. Its four read-only properties each call a separate Java getter that
 * returns a Java long, and their names carry their units. A builder comes from the static
 * InvokeBuilder, from NewBuilder on an existing instance, or from either Builder constructor.
 * WithInactivityTimeout and WithMaxSessionDuration return a Builder so calls can be chained before
 * Build. Outer and nested class keep separate member tables because their methods belong to
 * different Java classes.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Conf
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration']"
	[Register ("com/prisatix/android/agent/conf/SessionSplitConfiguration", DoNotGenerateAcw=true)]
	public sealed class SessionSplitConfiguration : global::Java.Lang.Object {
		/// <summary>
		/// Static table shared by all instances. Each property and method below finds its Java
		/// member through it by a "name.signature" string that must match the Java declaration.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/conf/SessionSplitConfiguration", typeof (SessionSplitConfiguration));

		/// <summary>
		/// Handle of the outer Java class, owned by _members.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Lets the runtime recognize this Java class and managed type as the bound pair when
			// it wraps objects.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so a wrapper is only ever created around an existing Java reference, never by
		/// allocating a new Java object.
		/// </summary>
		internal SessionSplitConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Calls the Java getter each time it is read. Nothing is cached on the managed side, so
		/// every read costs one JNI call.
		/// </summary>
		public unsafe long InactivityTimeoutMs {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration']/method[@name='getInactivityTimeoutMs' and count(parameter)=0]"
			[Register ("getInactivityTimeoutMs", "()J", "")]
			get {
				const string __id = "getInactivityTimeoutMs.()J";
				// InvokeAbstractInt64Method always dispatches virtually on the Java object. That
				// fits here because the class is sealed and no managed override can exist. The
				// argument array is null because the getter takes no parameters.
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Separate Java getter from InactivityTimeoutMs. This property does no unit conversion
		/// itself and returns whatever the Java side reports.
		/// </summary>
		public unsafe long InactivityTimeoutSeconds {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration']/method[@name='getInactivityTimeoutSeconds' and count(parameter)=0]"
			[Register ("getInactivityTimeoutSeconds", "()J", "")]
			get {
				const string __id = "getInactivityTimeoutSeconds.()J";
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Read from its own Java getter, like the other properties. The minutes and milliseconds
		/// values are never derived from each other on the managed side.
		/// </summary>
		public unsafe long MaxSessionDurationMinutes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration']/method[@name='getMaxSessionDurationMinutes' and count(parameter)=0]"
			[Register ("getMaxSessionDurationMinutes", "()J", "")]
			get {
				const string __id = "getMaxSessionDurationMinutes.()J";
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Same pattern as the other properties. The Java long maps directly to a C# long, so no
		/// narrowing happens.
		/// </summary>
		public unsafe long MaxSessionDurationMs {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration']/method[@name='getMaxSessionDurationMs' and count(parameter)=0]"
			[Register ("getMaxSessionDurationMs", "()J", "")]
			get {
				const string __id = "getMaxSessionDurationMs.()J";
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration']/method[@name='builder' and count(parameter)=0]"
		[Register ("builder", "()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;", "")]
		public static unsafe global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder InvokeBuilder ()
		{
			// A static Java method, so no instance handle is needed. StaticMethods is used and the
			// argument array is null.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("builder.()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;", null);
			// The new wrapper takes ownership of the returned local reference. A null result from
			// Java gives null here.
			return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration']/method[@name='newBuilder' and count(parameter)=0]"
		[Register ("newBuilder", "()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;", "")]
		public unsafe global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder NewBuilder ()
		{
			// Unlike InvokeBuilder, this needs this instance's live Java handle, because the Java
			// method is called on the object.
			const string __id = "newBuilder.()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration.Builder']"
		[Register ("com/prisatix/android/agent/conf/SessionSplitConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Separate table for the nested Java class. Builder lookups must not go through the
			/// outer class's table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/conf/SessionSplitConfiguration$Builder", typeof (Builder));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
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
			/// Used by the runtime to wrap an existing Java builder. It is protected, so managed
			/// subclasses can chain to it.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration.Builder']/constructor[@name='SessionSplitConfiguration.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips Java allocation when the runtime has already bound a handle, as happens
				// when a managed subclass is activated from Java.
				if (Handle != IntPtr.Zero)
					return;

				// No constructor arguments, so null is passed. For a managed subclass, the
				// matching Java subclass is allocated instead of the plain builder.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration.Builder']/constructor[@name='SessionSplitConfiguration.Builder' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.conf.SessionSplitConfiguration']]"
			[Register (".ctor", "(Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;)V", "")]
			public unsafe Builder (global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration sessionSplitConfig) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null sessionSplitConfig reaches the Java constructor as a null reference,
					// so whether that is accepted is decided there.
					__args [0] = new JniArgumentValue (sessionSplitConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) sessionSplitConfig).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;)V", this, __args);
				} finally {
					// Keeps the argument's managed peer, and so its handle, alive until the Java
					// constructor has returned.
					GC.KeepAlive (sessionSplitConfig);
				}
			}

			/// <summary>
			/// Delegate for Java-to-managed calls of build. It is created on first request by
			/// GetBuildHandler and reused afterwards.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Called from Java when a managed subclass overrides Build. The peer lookup uses
			/// DoNotTransfer because the incoming reference still belongs to Java.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;", "GetBuildHandler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration Build ()
			{
				const string __id = "build.()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;";
				// Uses virtual invocation, unlike the outer class's getters, because Builder is
				// not sealed and a managed subclass may override Build. An override calling
				// base.Build reaches the Java method instead of recursing.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_withInactivityTimeout_I;
#pragma warning disable 0169
			static Delegate GetWithInactivityTimeout_IHandler ()
			{
				if (cb_withInactivityTimeout_I == null)
					cb_withInactivityTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_WithInactivityTimeout_I);
				return cb_withInactivityTimeout_I;
			}

			/// <summary>
			/// The int arrives as a plain JNI value, so it needs no conversion before the managed
			/// override is called.
			/// </summary>
			static IntPtr n_WithInactivityTimeout_I (IntPtr jnienv, IntPtr native__this, int inactivityTimeoutSec)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithInactivityTimeout (inactivityTimeoutSec));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration.Builder']/method[@name='withInactivityTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withInactivityTimeout", "(I)Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;", "GetWithInactivityTimeout_IHandler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder WithInactivityTimeout (int inactivityTimeoutSec)
			{
				// The int is stored in the argument array by value and no JNI reference is
				// created, so no finally block is needed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (inactivityTimeoutSec);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withInactivityTimeout.(I)Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;", this, __args);
				// When the returned reference is the same Java object as an already-wrapped
				// builder, GetObject returns that existing peer. Chaining then keeps working on
				// one managed builder.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_withMaxSessionDuration_I;
#pragma warning disable 0169
			static Delegate GetWithMaxSessionDuration_IHandler ()
			{
				if (cb_withMaxSessionDuration_I == null)
					cb_withMaxSessionDuration_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_WithMaxSessionDuration_I);
				return cb_withMaxSessionDuration_I;
			}

			/// <summary>
			/// Java-side entry for WithMaxSessionDuration overrides. It follows the same
			/// lookup-and-return pattern as the inactivity callback.
			/// </summary>
			static IntPtr n_WithMaxSessionDuration_I (IntPtr jnienv, IntPtr native__this, int maxSessionDurationMins)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithMaxSessionDuration (maxSessionDurationMins));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.conf']/class[@name='SessionSplitConfiguration.Builder']/method[@name='withMaxSessionDuration' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMaxSessionDuration", "(I)Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;", "GetWithMaxSessionDuration_IHandler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder WithMaxSessionDuration (int maxSessionDurationMins)
			{
				// Passed to Java unchanged, with no range check on the managed side. Zero,
				// negative or very large values are left for the Java method to handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (maxSessionDurationMins);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withMaxSessionDuration.(I)Lcom/prisatix/android/agent/conf/SessionSplitConfiguration$Builder;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}
	}
}
