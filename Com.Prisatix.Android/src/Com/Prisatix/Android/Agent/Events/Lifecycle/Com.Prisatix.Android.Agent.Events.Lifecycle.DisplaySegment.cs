/*
 * Lets managed code read a Java display-segment object and build one through its nested Java
 * builder, with every call crossing JNI. Each managed getter or With method sends a Java method
 * name and signature string to a per-class JniPeerMembers table and invokes that method on the
 * wrapped Java object. Any returned local reference is wrapped as a managed peer, which takes
 * ownership of it. For calls in the other direction, each member also has a static n_ callback and
 * a lazily cached delegate, named in its Register attribute, which Java reaches when a managed
 * subclass overrides that member. The segment has no public constructor, so managed code gets one
 * from Java or by creating a Builder, chaining With calls that each return a Builder, and calling
 * Build.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle {
	/// <summary>
	/// Ties this type to the Java class named here. DoNotGenerateAcw=true marks that the Java class
	/// already exists, so no Java wrapper class is produced for this managed type.
	/// </summary>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/DisplaySegment", DoNotGenerateAcw=true)]
	public class DisplaySegment : global::Prisatix.Xamarin.Binding.Android.CustomSegment {

		/// <summary>
		/// Hides the inherited class_ref with new, so code in this type gets the JNI class handle
		/// for DisplaySegment rather than for the base segment class. The handle comes from
		/// _members, which resolves the Java class by its name.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Holds the delegate for Java-to-managed calls of getActionCreationPoint. It stays null
		/// until GetGetActionCreationPointHandler first runs and is reused for every later request.
		/// </summary>
		static Delegate? cb_getActionCreationPoint;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the getter's Register attribute, so the runtime calls it
		/// when it registers native methods for a managed subclass that overrides
		/// ActionCreationPoint. The Func shape (JNIEnv pointer, object handle, returned object
		/// handle) must match n_GetActionCreationPoint's parameters, or the cast will not compile.
		/// </summary>
		static Delegate GetGetActionCreationPointHandler ()
		{
			if (cb_getActionCreationPoint == null)
				cb_getActionCreationPoint = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActionCreationPoint);
			return cb_getActionCreationPoint;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
		private static IntPtr n_GetActionCreationPoint (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the Java object that Java is calling on. DoNotTransfer
			// leaves the handle owned by the JNI caller. The peer may be a managed subclass, so
			// reading ActionCreationPoint on the next line dispatches to its override.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a new local reference to the returned point as the
			// method result. A null property value reaches Java as a null reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ActionCreationPoint);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual, so a managed subclass may override it. This implementation forwards to the Java
		/// getter on the wrapped object and returns the point that the getter returns.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint ActionCreationPoint {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment']/method[@name='getActionCreationPoint' and count(parameter)=0]"
			[Register ("getActionCreationPoint", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetActionCreationPointHandler")]
			get {
				// Key that _members uses to find the Java method: the name, a dot, then the JNI
				// signature. "()L…MeasurementPoint;" reads as no parameters, returning an object
				// of that Java class. If this string stops matching the Java method, the lookup
				// fails when the getter first runs.
				const string __id = "getActionCreationPoint.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
				// Passes null for the arguments, matching the empty parameter list in the
				// signature. The result is a raw JNI reference held in a JniObjectReference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the managed wrapper,
				// which then owns releasing it. The trailing ! only silences the nullable warning:
				// if Java returns null, this getter returns null despite its non-nullable type.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Cached delegate for getCreateEvent callbacks. The handler below fills it on first
		/// request.
		/// </summary>
		static Delegate? cb_getCreateEvent;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for n_GetCreateEvent once and returns the same instance afterwards.
		/// The CreateEvent getter's Register attribute names this method.
		/// </summary>
		static Delegate GetGetCreateEventHandler ()
		{
			if (cb_getCreateEvent == null)
				cb_getCreateEvent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCreateEvent);
			return cb_getCreateEvent;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
		private static IntPtr n_GetCreateEvent (IntPtr jnienv, IntPtr native__this)
		{
			// Same lookup as the other n_ callbacks: the JNI caller keeps ownership of
			// native__this, and the peer found may be a subclass whose CreateEvent override runs
			// next.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Passes the returned point back to Java as a fresh local reference; a null becomes a
			// Java null.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreateEvent);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java's getCreateEvent and can be overridden like the other point getters.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint CreateEvent {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment']/method[@name='getCreateEvent' and count(parameter)=0]"
			[Register ("getCreateEvent", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetCreateEventHandler")]
			get {
				// Has the same shape as the other point getters' keys. Only the method name
				// differs, and it must match Java's spelling exactly.
				const string __id = "getCreateEvent.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
				// Resolves getCreateEvent through _members and calls it virtually on this Java
				// object with no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The new wrapper takes over the returned local reference; a null result from Java
				// comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Delegate cache for getEndpoint, filled lazily by GetGetEndpointHandler.
		/// </summary>
		static Delegate? cb_getEndpoint;
#pragma warning disable 0169
		/// <summary>
		/// Referenced by name from the Endpoint getter's Register attribute. It builds the delegate
		/// on the first call and reuses it afterwards.
		/// </summary>
		static Delegate GetGetEndpointHandler ()
		{
			if (cb_getEndpoint == null)
				cb_getEndpoint = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEndpoint);
			return cb_getEndpoint;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
		private static IntPtr n_GetEndpoint (IntPtr jnienv, IntPtr native__this)
		{
			// Recovers the managed peer without taking ownership of the caller's handle.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns Endpoint to Java as a new local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Endpoint);
		}
#pragma warning restore 0169

		/// <summary>
		/// Wraps Java's getEndpoint. The getter's Java name is spelled getEndpoint while the
		/// builder's setter is withEndPoint, and each key must keep the exact spelling of its own
		/// Java method.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint Endpoint {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment']/method[@name='getEndpoint' and count(parameter)=0]"
			[Register ("getEndpoint", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetEndpointHandler")]
			get {
				// No parameters; returns a MeasurementPoint object.
				const string __id = "getEndpoint.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
				// Virtual call through _members with no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper owns the returned reference. The ! does not stop a null from
				// reaching the caller.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Delegate cache for getForwardToGrail. Its Func returns bool instead of a handle because
		/// the Java method returns a primitive.
		/// </summary>
		static Delegate? cb_getForwardToGrail;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first request and is named by the ForwardToGrail getter's
		/// Register attribute.
		/// </summary>
		static Delegate GetGetForwardToGrailHandler ()
		{
			if (cb_getForwardToGrail == null)
				cb_getForwardToGrail = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetForwardToGrail);
			return cb_getForwardToGrail;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
		private static bool n_GetForwardToGrail (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer, which may be a subclass that overrides ForwardToGrail.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A bool needs no reference handling, so the value goes straight back to Java as the
			// jboolean result.
			return __this.ForwardToGrail;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java's getForwardToGrail and returns its boolean.
		/// </summary>
		public virtual unsafe bool ForwardToGrail {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment']/method[@name='getForwardToGrail' and count(parameter)=0]"
			[Register ("getForwardToGrail", "()Z", "GetGetForwardToGrailHandler")]
			get {
				// "()Z" means no parameters, returning a Java boolean, whose JNI letter is Z.
				const string __id = "getForwardToGrail.()Z";
				// InvokeVirtualBooleanMethod returns a plain bool. Unlike the object getters,
				// there is no local reference to wrap or release.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getResumeEvent; null until first requested.
		/// </summary>
		static Delegate? cb_getResumeEvent;
#pragma warning disable 0169
		/// <summary>
		/// Creates and caches the callback delegate for n_GetResumeEvent, named in the ResumeEvent
		/// getter's Register attribute.
		/// </summary>
		static Delegate GetGetResumeEventHandler ()
		{
			if (cb_getResumeEvent == null)
				cb_getResumeEvent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetResumeEvent);
			return cb_getResumeEvent;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
		private static IntPtr n_GetResumeEvent (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the peer without transferring ownership of native__this.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands ResumeEvent to Java as a new local reference; null becomes a Java null.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ResumeEvent);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java's getResumeEvent; overridable in managed subclasses.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint ResumeEvent {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment']/method[@name='getResumeEvent' and count(parameter)=0]"
			[Register ("getResumeEvent", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetResumeEventHandler")]
			get {
				// Name-plus-signature key. Only the name part sets it apart from the other point
				// getters.
				const string __id = "getResumeEvent.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
				// Virtual JNI call with no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper takes ownership of the returned reference; a Java null is returned
				// as null.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Delegate cache for getStartEvent callbacks.
		/// </summary>
		static Delegate? cb_getStartEvent;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for n_GetStartEvent the first time the runtime asks for it.
		/// </summary>
		static Delegate GetGetStartEventHandler ()
		{
			if (cb_getStartEvent == null)
				cb_getStartEvent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStartEvent);
			return cb_getStartEvent;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
		private static IntPtr n_GetStartEvent (IntPtr jnienv, IntPtr native__this)
		{
			// Borrows the caller's handle to find the managed peer.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns StartEvent to Java as a new local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.StartEvent);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java's getStartEvent.
		/// </summary>
		public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint StartEvent {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment']/method[@name='getStartEvent' and count(parameter)=0]"
			[Register ("getStartEvent", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetStartEventHandler")]
			get {
				// No parameters; returns a MeasurementPoint.
				const string __id = "getStartEvent.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
				// Calls getStartEvent on the wrapped Java object.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned point and owns its reference from here on.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Member table shared by every call in DisplaySegment. It maps the Java class name to its
		/// JNI class and resolves method IDs from the __id strings. As a static readonly field, it
		/// is set when the type initializes, before any member that reads it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/DisplaySegment", typeof (DisplaySegment));

		/// <summary>
		/// Returns this level's member table, so base-class code working with the peer uses
		/// DisplaySegment's JNI class and method lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Reports the managed type bound to this Java class, taken from _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// JNI class handle for this level, the same value as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java object. transfer tells the base whether the wrapper takes
		/// ownership of javaReference or only borrows it. The constructor is protected and the type
		/// has no public one, so managed instances come from Java, for example through
		/// Builder.Build.
		/// </summary>
		protected DisplaySegment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// Binds the nested Builder to the Java class DisplaySegment$Builder, where $ marks a
		/// nested class in JNI names. The Java class already exists, so no wrapper class is
		/// produced.
		/// </summary>
		[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Returns the JNI class handle for the Java builder class, resolved through the
			/// Builder's own _members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Delegate cache for build callbacks.
			/// </summary>
			static Delegate? cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Named by Build's Register attribute. It creates the delegate for n_Build the first
			/// time it is requested.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// Gets the managed Builder for the calling Java object; ownership of native__this
				// stays with the caller.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Calls Build, which a managed subclass may override, and returns the segment to
				// Java as a new local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Build takes no arguments and returns the Java segment; the second attribute argument
			/// is that JNI signature.
			/// </summary>
			[global::Android.Runtime.Register ("build", "()Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment;", "GetBuildHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment? Build ()
			{
				// Key for the Java build method; it must match the signature in the Register
				// attribute above.
				const string __id = "build.()Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment;";
				// Invokes build on the Java builder with no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Unlike the segment getters, this has no !, so the nullable return type admits a
				// null segment from Java. The wrapper takes ownership of the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for withActionCreationPoint callbacks. Its Func has a third IntPtr
			/// for the argument's handle.
			/// </summary>
			static Delegate? cb_withActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate once. The long method name is made from the Java name and the
			/// mangled parameter type, and it must equal the third Register argument on
			/// WithActionCreationPoint.
			/// </summary>
			static Delegate GetWithActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
			{
				if (cb_withActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
					cb_withActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
				return cb_withActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_actionCreationPoint)
			{
				// Finds the managed Builder that the Java caller is using, without taking over its
				// handle.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the argument handle as a MeasurementPoint, again borrowing rather than
				// owning it. If Java passed null, the ! has no effect at runtime and the override
				// receives null.
				var actionCreationPoint = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_actionCreationPoint, JniHandleOwnership.DoNotTransfer)!;
				// Sends the Builder returned by the managed method back to Java as a new local
				// reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithActionCreationPoint (actionCreationPoint));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withActionCreationPoint' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
			[Register ("withActionCreationPoint", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithActionCreationPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithActionCreationPoint (global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? actionCreationPoint)
			{
				// Key for withActionCreationPoint: one MeasurementPoint parameter, returning the
				// Java builder type.
				const string __id = "withActionCreationPoint.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				// The try/finally exists to keep the argument alive until the JNI call returns.
				try {
					// Allocates one argument slot on the stack, which is why the method is unsafe;
					// the slot lives only for this call.
					var __args = stackalloc JniArgumentValue [1];
					// A null argument becomes IntPtr.Zero, which Java receives as null; otherwise
					// the wrapper's existing handle is stored without making a new reference. For
					// example, WithActionCreationPoint(null) sends a null MeasurementPoint to
					// Java.
					__args [0] = new JniArgumentValue ((actionCreationPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) actionCreationPoint).Handle);
					// Virtual call to withActionCreationPoint with the single argument.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the builder Java returns and takes ownership of its local reference.
					// The result may be null.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the managed wrapper reachable until this point, so it cannot be
					// collected and its Java reference released while Java is still using the
					// handle passed above.
					GC.KeepAlive (actionCreationPoint);
				}
			}

			/// <summary>
			/// Delegate cache for withCreateEvent callbacks.
			/// </summary>
			static Delegate? cb_withCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate for the n_WithCreateEvent callback lazily. Its name must equal
			/// WithCreateEvent's third Register argument.
			/// </summary>
			static Delegate GetWithCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
			{
				if (cb_withCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
					cb_withCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
				return cb_withCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_createEvent)
			{
				// Borrows the caller's handle to find the managed Builder.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the createEvent handle without ownership; a Java null arrives as a managed
				// null.
				var createEvent = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_createEvent, JniHandleOwnership.DoNotTransfer)!;
				// Returns the resulting Builder to Java as a new local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithCreateEvent (createEvent));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withCreateEvent' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
			[Register ("withCreateEvent", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithCreateEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithCreateEvent (global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? createEvent)
			{
				// Key for withCreateEvent, taking one MeasurementPoint.
				const string __id = "withCreateEvent.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				// Pairs the call with GC.KeepAlive in the finally block.
				try {
					var __args = stackalloc JniArgumentValue [1];
					// null becomes a Java null; a non-null point passes its existing handle.
					__args [0] = new JniArgumentValue ((createEvent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) createEvent).Handle);
					// Calls withCreateEvent on the Java builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The new wrapper owns the returned reference.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps createEvent alive until the JNI call has returned.
					GC.KeepAlive (createEvent);
				}
			}

			/// <summary>
			/// Delegate cache for withEndPoint callbacks.
			/// </summary>
			static Delegate? cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
			/// <summary>
			/// Creates the callback delegate on first use.
			/// </summary>
			static Delegate GetWithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
			{
				if (cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
					cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
				return cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_endpoint)
			{
				// Looks up the managed Builder without transferring ownership.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Borrowed wrapper for the endpoint argument; it may be null.
				var endpoint = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_endpoint, JniHandleOwnership.DoNotTransfer)!;
				// Returns the result as a fresh local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithEndPoint (endpoint));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withEndPoint' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
			[Register ("withEndPoint", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithEndPoint (global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? endpoint)
			{
				// Java spells this method withEndPoint, with a capital P, and the key must keep
				// that spelling.
				const string __id = "withEndPoint.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Same null-to-IntPtr.Zero rule as the other object setters.
					__args [0] = new JniArgumentValue ((endpoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) endpoint).Handle);
					// Invokes withEndPoint with its one argument.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned builder and owns its reference.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Holds endpoint reachable until the call has returned.
					GC.KeepAlive (endpoint);
				}
			}

			/// <summary>
			/// Delegate cache for withEventType callbacks.
			/// </summary>
			static Delegate? cb_withEventType_Lcom_prisatix_android_agent_EventType_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate once and returns it on every later request.
			/// </summary>
			static Delegate GetWithEventType_Lcom_prisatix_android_agent_EventType_Handler ()
			{
				if (cb_withEventType_Lcom_prisatix_android_agent_EventType_ == null)
					cb_withEventType_Lcom_prisatix_android_agent_EventType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithEventType_Lcom_prisatix_android_agent_EventType_);
				return cb_withEventType_Lcom_prisatix_android_agent_EventType_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithEventType_Lcom_prisatix_android_agent_EventType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventType)
			{
				// Finds the managed Builder for the Java caller.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the argument as the EventType peer type; the JNI signature names its Java
				// class.
				var eventType = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.EventType> (native_eventType, JniHandleOwnership.DoNotTransfer)!;
				// Returns the Builder to Java as a local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithEventType (eventType));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withEventType' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.EventType']]"
			[Register ("withEventType", "(Lcom/prisatix/android/agent/EventType;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithEventType_Lcom_prisatix_android_agent_EventType_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithEventType (global::Prisatix.Xamarin.Binding.Android.EventType? eventType)
			{
				// One EventType parameter, returning the builder.
				const string __id = "withEventType.(Lcom/prisatix/android/agent/EventType;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null eventType reaches Java as null.
					__args [0] = new JniArgumentValue ((eventType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventType).Handle);
					// Calls withEventType on the Java builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned builder.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps eventType alive for the duration of the call.
					GC.KeepAlive (eventType);
				}
			}

			/// <summary>
			/// Delegate cache for withForwardToGrail. Its Func carries the boolean argument by
			/// value.
			/// </summary>
			static Delegate? cb_withForwardToGrail_Z;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate lazily, as the Register attribute on WithForwardToGrail
			/// expects.
			/// </summary>
			static Delegate GetWithForwardToGrail_ZHandler ()
			{
				if (cb_withForwardToGrail_Z == null)
					cb_withForwardToGrail_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithForwardToGrail_Z);
				return cb_withForwardToGrail_Z;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithForwardToGrail_Z (IntPtr jnienv, IntPtr native__this, bool forwardToGrail)
			{
				// Looks up the managed Builder from the borrowed handle.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The bool arrives already converted, so it is passed straight to the managed
				// method.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithForwardToGrail (forwardToGrail));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withForwardToGrail' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withForwardToGrail", "(Z)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithForwardToGrail_ZHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithForwardToGrail (bool forwardToGrail)
			{
				// "(Z)" is a single Java boolean parameter.
				const string __id = "withForwardToGrail.(Z)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				// One stack slot for the argument.
				var __args = stackalloc JniArgumentValue [1];
				// The bool is copied into the slot as a jboolean value. With no object reference
				// involved, there is no try/finally or KeepAlive.
				__args [0] = new JniArgumentValue (forwardToGrail);
				// Calls withForwardToGrail on the Java builder.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder and owns its reference.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for withLifecycleOwner callbacks.
			/// </summary>
			static Delegate? cb_withLifecycleOwner_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate on first request.
			/// </summary>
			static Delegate GetWithLifecycleOwner_Ljava_lang_String_Handler ()
			{
				if (cb_withLifecycleOwner_Ljava_lang_String_ == null)
					cb_withLifecycleOwner_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithLifecycleOwner_Ljava_lang_String_);
				return cb_withLifecycleOwner_Ljava_lang_String_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithLifecycleOwner_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_lifecycleOwner)
			{
				// Finds the managed Builder without taking the caller's handle.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java string into a managed string and leaves the caller's reference
				// alone. A Java null gives a null string despite the !.
				var lifecycleOwner = global::Android.Runtime.JNIEnv.GetString (native_lifecycleOwner, JniHandleOwnership.DoNotTransfer)!;
				// Returns the Builder as a new local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithLifecycleOwner (lifecycleOwner));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withLifecycleOwner' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withLifecycleOwner", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithLifecycleOwner_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithLifecycleOwner (string? lifecycleOwner)
			{
				// One java.lang.String parameter, returning the builder.
				const string __id = "withLifecycleOwner.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				// Creates a Java string from the managed one as a local reference, which this
				// method owns and must release.
				var native_lifecycleOwner = JNIEnv.NewString (lifecycleOwner);
				// The finally block below releases that reference even when the call throws.
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Passes the string's reference as the single argument.
					__args [0] = new JniArgumentValue (native_lifecycleOwner);
					// Calls withLifecycleOwner on the Java builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned builder.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the local reference made above, so the string no longer takes a slot
					// in this thread's JNI local reference table once the call is done.
					JNIEnv.DeleteLocalRef (native_lifecycleOwner);
				}
			}

			/// <summary>
			/// Delegate cache for withParentActionId; the argument is a 64-bit Java long.
			/// </summary>
			static Delegate? cb_withParentActionId_J;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate once.
			/// </summary>
			static Delegate GetWithParentActionId_JHandler ()
			{
				if (cb_withParentActionId_J == null)
					cb_withParentActionId_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_WithParentActionId_J);
				return cb_withParentActionId_J;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithParentActionId_J (IntPtr jnienv, IntPtr native__this, long parentActionId)
			{
				// Looks up the managed Builder.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes parentActionId straight through. C# long and Java long are both 64-bit
				// signed, so no value is narrowed.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithParentActionId (parentActionId));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withParentActionId' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("withParentActionId", "(J)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithParentActionId_JHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithParentActionId (long parentActionId)
			{
				// "(J)" means one Java long, whose JNI letter is J.
				const string __id = "withParentActionId.(J)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// For example, WithParentActionId(5000000000) places the full 64-bit value in the
				// slot, which an int parameter could not hold.
				__args [0] = new JniArgumentValue (parentActionId);
				// Calls withParentActionId on the Java builder.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for withResumeEvent callbacks.
			/// </summary>
			static Delegate? cb_withResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on first use.
			/// </summary>
			static Delegate GetWithResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
			{
				if (cb_withResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
					cb_withResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
				return cb_withResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_resumeEvent)
			{
				// Borrowed lookup of the managed Builder.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the resumeEvent handle without ownership; it may be null.
				var resumeEvent = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_resumeEvent, JniHandleOwnership.DoNotTransfer)!;
				// Returns the Builder to Java as a new local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithResumeEvent (resumeEvent));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withResumeEvent' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
			[Register ("withResumeEvent", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithResumeEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithResumeEvent (global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? resumeEvent)
			{
				// One MeasurementPoint parameter, returning the builder.
				const string __id = "withResumeEvent.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null resumeEvent reaches Java as null.
					__args [0] = new JniArgumentValue ((resumeEvent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) resumeEvent).Handle);
					// Calls withResumeEvent.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The wrapper owns the returned reference.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps resumeEvent alive through the call.
					GC.KeepAlive (resumeEvent);
				}
			}

			/// <summary>
			/// Delegate cache for withServerId; its Func takes the int argument by value.
			/// </summary>
			static Delegate? cb_withServerId_I;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate lazily.
			/// </summary>
			static Delegate GetWithServerId_IHandler ()
			{
				if (cb_withServerId_I == null)
					cb_withServerId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithServerId_I);
				return cb_withServerId_I;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithServerId_I (IntPtr jnienv, IntPtr native__this, int serverId)
			{
				// Finds the managed Builder.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The int passes unchanged as a 32-bit Java int.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithServerId (serverId));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withServerId' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withServerId", "(I)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithServerId_IHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithServerId (int serverId)
			{
				// "(I)" means one Java int.
				const string __id = "withServerId.(I)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// For example, WithServerId(42) stores 42 as a jint. C# int and Java int are both
				// 32-bit signed, so every value maps one to one, negatives included.
				__args [0] = new JniArgumentValue (serverId);
				// Calls withServerId on the Java builder.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for withSession callbacks.
			/// </summary>
			static Delegate? cb_withSession_Lcom_prisatix_android_agent_data_Session_;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate on first request.
			/// </summary>
			static Delegate GetWithSession_Lcom_prisatix_android_agent_data_Session_Handler ()
			{
				if (cb_withSession_Lcom_prisatix_android_agent_data_Session_ == null)
					cb_withSession_Lcom_prisatix_android_agent_data_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSession_Lcom_prisatix_android_agent_data_Session_);
				return cb_withSession_Lcom_prisatix_android_agent_data_Session_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithSession_Lcom_prisatix_android_agent_data_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_session)
			{
				// Borrowed lookup of the managed Builder.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the session handle as the Session peer type without ownership; a Java null
				// gives null.
				var session = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer)!;
				// Returns the Builder as a new local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithSession (session));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withSession' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.data.Session']]"
			[Register ("withSession", "(Lcom/prisatix/android/agent/data/Session;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithSession_Lcom_prisatix_android_agent_data_Session_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithSession (global::Prisatix.Xamarin.Binding.Android.Data.Session? session)
			{
				// One Session parameter, returning the builder.
				const string __id = "withSession.(Lcom/prisatix/android/agent/data/Session;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null session becomes IntPtr.Zero, so Java sees null.
					__args [0] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
					// Calls withSession.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned builder.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps session reachable until the JNI call is done.
					GC.KeepAlive (session);
				}
			}

			/// <summary>
			/// Delegate cache for withStartEvent callbacks.
			/// </summary>
			static Delegate? cb_withStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate once.
			/// </summary>
			static Delegate GetWithStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
			{
				if (cb_withStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
					cb_withStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
				return cb_withStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1801:RemoveUnusedParametersMessageRule", MessageId="jnienv", Justification="Managed subclasses pass jnienv to override implementations which *do* use jnienv.")]
			private static IntPtr n_WithStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_startEvent)
			{
				// Looks up the managed Builder from the borrowed handle.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Borrowed wrapper for startEvent; may be null.
				var startEvent = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_startEvent, JniHandleOwnership.DoNotTransfer)!;
				// Returns the Builder to Java as a fresh local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithStartEvent (startEvent));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/method[@name='withStartEvent' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
			[Register ("withStartEvent", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;", "GetWithStartEvent_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder? WithStartEvent (global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startEvent)
			{
				// One MeasurementPoint parameter, returning the builder.
				const string __id = "withStartEvent.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// null maps to a Java null; otherwise the point's handle is passed.
					__args [0] = new JniArgumentValue ((startEvent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) startEvent).Handle);
					// Calls withStartEvent.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The wrapper owns the returned reference.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps startEvent alive through the call.
					GC.KeepAlive (startEvent);
				}
			}

			/// <summary>
			/// Member table for the nested builder, keyed by the Java name DisplaySegment$Builder.
			/// It is separate from the outer class's table, so each type resolves its own methods.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/DisplaySegment$Builder", typeof (Builder));

			/// <summary>
			/// Supplies the builder's table to the base class for its JNI lookups.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// Reports the managed type bound to the Java builder class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// JNI class handle for the builder, the same value as its class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Wraps an existing Java builder, such as one returned from a With call. transfer says
			/// whether the wrapper owns javaReference.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegment.Builder']/constructor[@name='DisplaySegment.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// On a managed new Builder(), the base constructor received IntPtr.Zero, so Handle
				// is zero here. If a handle is already attached, the Java object exists and
				// creating another is skipped.
				if (Handle != IntPtr.Zero)
					return;

				// "()V" is the Java no-argument constructor, which returns void.
				const string __id = "()V";
				// Allocates the Java object and passes the runtime type, so JniPeerMembers can
				// choose the Java class when this is a derived Builder.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// Attaches the new reference to this wrapper, which takes ownership of it, before
				// the constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the allocated object. It must follow SetHandle,
				// because it works on this wrapper's handle.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}
		}
	}
}
