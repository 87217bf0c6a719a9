/*
 * Managed wrapper for a Java event record. It pairs an enum-typed event kind with a measurement
 * point given at construction, and exposes the event kind, a sequence number and a timestamp
 * through Java getters. The Java class is generic over an enum type, which this wrapper flattens
 * to Java.Lang.Object, so callers pass and receive the event kind untyped. Each getter has two
 * paths: C# reads go to Java through _members, and Java calls on a managed subclass come back
 * through the n_ methods to the overridable properties.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Event {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='LifecycleEvent']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/event/LifecycleEvent", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] { "T extends java.lang.Enum<T>" })] 
	public class LifecycleEvent : global::Java.Lang.Object {

		internal static IntPtr class_ref {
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

		// Wraps an existing Java event reference; transfer decides who owns the passed handle.
		protected LifecycleEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/event/LifecycleEvent", typeof (LifecycleEvent));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='LifecycleEvent']/constructor[@name='LifecycleEvent' and count(parameter)=2 and parameter[1][@type='T extends java.lang.Enum&lt;T&gt;'] and parameter[2][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
		[Register (".ctor", "(Ljava/lang/Enum;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)V", "")]
		public unsafe LifecycleEvent (Java.Lang.Object? eventType, global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? pointOfCreation) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops when Java has already created the instance and is activating this managed
			// peer.
			if (Handle != IntPtr.Zero)
				return;

			// Unlike pointOfCreation, the event kind gets a new local reference of its own, which
			// is why the finally block deletes it; the measurement point is passed as its existing
			// handle.
			IntPtr native_eventType = JNIEnv.ToLocalJniHandle (eventType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventType);
				__args [1] = new JniArgumentValue (pointOfCreation == null ? IntPtr.Zero : ((global::Java.Lang.Object) pointOfCreation).Handle);
				// The signature uses java/lang/Enum because the generic parameter T is erased to
				// its bound.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Enum;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Enum;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)V", this, __args);
			} finally {
				// Deleted only after both creation steps, since __args points at this reference
				// until FinishCreateInstance returns.
				JNIEnv.DeleteLocalRef (native_eventType);
				GC.KeepAlive (eventType);
				GC.KeepAlive (pointOfCreation);
			}
		}

		static Delegate? cb_getEventType;
#pragma warning disable 0169
		// Built once and reused; named in the Register attribute on the EventType getter.
		static Delegate GetGetEventTypeHandler ()
		{
			if (cb_getEventType == null)
				cb_getEventType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEventType);
			return cb_getEventType;
		}

		static IntPtr n_GetEventType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Lifecycle.Event.LifecycleEvent __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.LifecycleEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands Java a new local reference built from the managed EventType value; JNI frees
			// it when the native frame ends.
			return JNIEnv.ToLocalJniHandle (__this.EventType);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='LifecycleEvent']/method[@name='getEventType' and count(parameter)=0]"
		public virtual unsafe Java.Lang.Object? EventType {
			[Register ("getEventType", "()Ljava/lang/Enum;", "GetGetEventTypeHandler")]
			get {
				const string __id = "getEventType.()Ljava/lang/Enum;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wrapped only as Java.Lang.Object, so a caller that needs a specific enum wrapper
				// has to convert the result itself.
				return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getSequenceNumber;
#pragma warning disable 0169
		// Handler for getSequenceNumber, lazily created like the other callback delegates.
		static Delegate GetGetSequenceNumberHandler ()
		{
			if (cb_getSequenceNumber == null)
				cb_getSequenceNumber = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSequenceNumber);
			return cb_getSequenceNumber;
		}

		static int n_GetSequenceNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Lifecycle.Event.LifecycleEvent __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.LifecycleEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java int maps to a 32-bit C# int and is returned by value, so there is no
			// reference to manage.
			return __this.SequenceNumber;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='LifecycleEvent']/method[@name='getSequenceNumber' and count(parameter)=0]"
		public virtual unsafe int SequenceNumber {
			[Register ("getSequenceNumber", "()I", "GetGetSequenceNumberHandler")]
			get {
				const string __id = "getSequenceNumber.()I";
			
				// Calls the Java getter each time; the value is not cached on the managed side.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getTimestamp;
#pragma warning disable 0169
		// Handler for getTimestamp, created on first request.
		static Delegate GetGetTimestampHandler ()
		{
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetTimestamp);
			return cb_getTimestamp;
		}

		static long n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Lifecycle.Event.LifecycleEvent __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.LifecycleEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java long (JNI J) maps to a 64-bit C# long and is returned by value.
			return __this.Timestamp;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='LifecycleEvent']/method[@name='getTimestamp' and count(parameter)=0]"
		public virtual unsafe long Timestamp {
			[Register ("getTimestamp", "()J", "GetGetTimestampHandler")]
			get {
				const string __id = "getTimestamp.()J";
			
				// Like SequenceNumber, each read is a fresh virtual call into the Java getter.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			}
		}

	}
}
