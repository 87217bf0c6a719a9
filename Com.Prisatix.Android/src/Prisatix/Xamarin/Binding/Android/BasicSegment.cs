/*
 * Wraps a Java segment class over JNI. Three protected properties read and write Java instance
 * fields, and a protected constructor creates the Java object from a flag and a flavor. The
 * virtual methods forward to Java, and through the n_ callbacks and their cached delegates Java
 * can reach managed overrides. The static AddNewVisitorInfoToDataChunk passes a data packet to a
 * Java static method. The nested UpdatableDataGenerator follows the same pattern for a Java inner
 * class whose one method turns a long and an int into a string.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/BasicSegment", DoNotGenerateAcw=true)]
	public class BasicSegment : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/field[@name='metrics']"
		[Register ("metrics")]
		protected global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics Metrics {
			// The id joins the field name and its JNI type descriptor. GetObjectValue returns a
			// local reference that GetObject takes over with TransferLocalRef, so no reference is
			// left in the JNI local table.
			get {
				const string __id = "metrics.Lcom/prisatix/android/agent/metrics/AndroidMetrics;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// ToLocalJniHandle makes a new local reference for the value; a null value gives a
			// zero handle, which stores Java null. The finally deletes that reference after
			// SetValue, so repeated sets do not fill the local reference table.
			set {
				const string __id = "metrics.Lcom/prisatix/android/agent/metrics/AndroidMetrics;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/field[@name='mockDeviceLocation']"
		[Register ("mockDeviceLocation")]
		protected string MockDeviceLocation {
			// Same read path as Metrics, except that JNIEnv.GetString converts the
			// java.lang.String to a managed string and releases the local reference.
			get {
				const string __id = "mockDeviceLocation.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// NewString creates a Java string copy of value as a local reference. The finally
			// deletes it once the field holds its own reference to the string.
			set {
				const string __id = "mockDeviceLocation.Ljava/lang/String;";
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/field[@name='mtsOcUpdt']"
		[Register ("mtsOcUpdt")]
		protected global::Java.Lang.Long MtsOcUpdt {
			// The field is a boxed java.lang.Long, not a primitive long, so it is read and written
			// as an object reference and can be null.
			get {
				const string __id = "mtsOcUpdt.Ljava/lang/Long;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mtsOcUpdt.Ljava/lang/Long;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Declared after the field properties but, being static readonly, it is initialized before
		/// any instance exists, so those properties can use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/BasicSegment", typeof (BasicSegment));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Points the invoke helpers at this exact type, so a base call from a managed subclass
		/// reaches the Java code without re-entering the override.
		/// </summary>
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
		/// Wraps an existing Java object; transfer decides whether the given reference is taken
		/// over.
		/// </summary>
		protected BasicSegment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/constructor[@name='BasicSegment' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.prisatix.android.agent.conf.InstrumentationFlavor']]"
		[Register (".ctor", "(ZLcom/prisatix/android/agent/conf/InstrumentationFlavor;)V", "")]
		protected unsafe BasicSegment (bool isSessionReplayEnabled, global::Prisatix.Xamarin.Binding.Android.Conf.InstrumentationFlavor instrumentationFlavor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skip creation when the runtime is attaching this wrapper to a Java object that
			// already exists.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Arguments follow the JNI signature order: a boolean (Z), then an object
				// reference for the flavor. A null flavor is passed as a zero handle, so Java
				// receives null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (isSessionReplayEnabled);
				__args [1] = new JniArgumentValue ((instrumentationFlavor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) instrumentationFlavor).Handle);
				const string __id = "(ZLcom/prisatix/android/agent/conf/InstrumentationFlavor;)V";
				// Start creates the Java object for the runtime type and SetHandle binds it to
				// this wrapper. Finish then runs the two-argument constructor with the same
				// argument buffer.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the flavor wrapper reachable until the JNI call has finished, so it cannot
				// be collected and its handle released while Java still uses the argument.
				global::System.GC.KeepAlive (instrumentationFlavor);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/method[@name='addNewVisitorInfoToDataChunk' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.comm.MonitoringDataPacket']]"
		[Register ("addNewVisitorInfoToDataChunk", "(Lcom/prisatix/android/agent/comm/MonitoringDataPacket;)Z", "")]
		public static unsafe bool AddNewVisitorInfoToDataChunk (global::Prisatix.Xamarin.Binding.Android.Comm.MonitoringDataPacket data)
		{
			// Static call, so there is no instance and no virtual dispatch. Only the data packet
			// is marshalled, and the Java boolean result is returned unchanged.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (data == null ? IntPtr.Zero : data.Handle);
				const string __id = "addNewVisitorInfoToDataChunk.(Lcom/prisatix/android/agent/comm/MonitoringDataPacket;)Z";
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Delegate cached for the createEventData callback from Java. The name's suffix mirrors
		/// the Session and boolean parameter types in the JNI signature.
		/// </summary>
		static Delegate cb_createEventData_Lcom_prisatix_android_agent_data_Session_Z;
#pragma warning disable 0169
		static Delegate GetCreateEventData_Lcom_prisatix_android_agent_data_Session_ZHandler ()
		{
			if (cb_createEventData_Lcom_prisatix_android_agent_data_Session_Z == null)
				cb_createEventData_Lcom_prisatix_android_agent_data_Session_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_CreateEventData_Lcom_prisatix_android_agent_data_Session_Z);
			return cb_createEventData_Lcom_prisatix_android_agent_data_Session_Z;
		}

		/// <summary>
		/// Runs when Java invokes createEventData on a managed subclass. The instance and the
		/// session are both looked up without taking their references. The returned StringBuilder
		/// goes back to Java as a fresh local reference, or zero if the override returns null.
		/// </summary>
		static IntPtr n_CreateEventData_Lcom_prisatix_android_agent_data_Session_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_session, bool replayCapture)
		{
			global::Prisatix.Xamarin.Binding.Android.BasicSegment __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.BasicSegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.Data.Session session = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateEventData (session, replayCapture));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/method[@name='createEventData' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.agent.data.Session'] and parameter[2][@type='boolean']]"
		[Register ("createEventData", "(Lcom/prisatix/android/agent/data/Session;Z)Ljava/lang/StringBuilder;", "GetCreateEventData_Lcom_prisatix_android_agent_data_Session_ZHandler")]
		public virtual unsafe global::Java.Lang.StringBuilder CreateEventData (global::Prisatix.Xamarin.Binding.Android.Data.Session session, bool replayCapture)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (session == null ? IntPtr.Zero : session.Handle);
				__args [1] = new JniArgumentValue (replayCapture);
				const string __id = "createEventData.(Lcom/prisatix/android/agent/data/Session;Z)Ljava/lang/StringBuilder;";
				// InvokeVirtualObjectMethod returns a local reference that GetObject takes over
				// and releases. A null Java result gives a null wrapper.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.StringBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (session);
			}
		}

		/// <summary>
		/// Delegate cached for Java's setGpsLocation callback into managed overrides.
		/// </summary>
		static Delegate cb_setGpsLocation_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetSetGpsLocation_Landroid_location_Location_Handler ()
		{
			if (cb_setGpsLocation_Landroid_location_Location_ == null)
				cb_setGpsLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetGpsLocation_Landroid_location_Location_);
			return cb_setGpsLocation_Landroid_location_Location_;
		}

		/// <summary>
		/// Wraps the Java Location argument as an Android.Locations.Location and forwards it to the
		/// virtual SetGpsLocation, so a managed override receives a usable object.
		/// </summary>
		static void n_SetGpsLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_location)
		{
			global::Prisatix.Xamarin.Binding.Android.BasicSegment __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.BasicSegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
			__this.SetGpsLocation (location);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/method[@name='setGpsLocation' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
		[Register ("setGpsLocation", "(Landroid/location/Location;)V", "GetSetGpsLocation_Landroid_location_Location_Handler")]
		public virtual unsafe void SetGpsLocation (global::Android.Locations.Location location)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object reaches the location's Handle. A null location
				// becomes a zero handle, meaning Java null.
				__args [0] = new JniArgumentValue (location == null ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
				const string __id = "setGpsLocation.(Landroid/location/Location;)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			} finally {
				// Keeps the location wrapper alive until Java has returned, so its handle stays
				// valid during the call.
				global::System.GC.KeepAlive (location);
			}
		}

		/// <summary>
		/// Delegate cached for Java's update callback, built once and reused.
		/// </summary>
		static Delegate cb_update_Z;
#pragma warning disable 0169
		static Delegate GetUpdate_ZHandler ()
		{
			if (cb_update_Z == null)
				cb_update_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_Update_Z);
			return cb_update_Z;
		}

		/// <summary>
		/// The JNI boolean arrives as a managed bool and is passed straight to the virtual Update.
		/// </summary>
		static void n_Update_Z (IntPtr jnienv, IntPtr native__this, bool updateAllValues)
		{
			global::Prisatix.Xamarin.Binding.Android.BasicSegment __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.BasicSegment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Update (updateAllValues);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment']/method[@name='update' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("update", "(Z)V", "GetUpdate_ZHandler")]
		public virtual unsafe void Update (bool updateAllValues)
		{
			// Only a primitive is passed, so no wrapper needs keeping alive and the argument
			// buffer is built outside the try.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (updateAllValues);
			const string __id = "update.(Z)V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment$UpdatableDataGenerator']"
		[global::Android.Runtime.Register ("com/prisatix/android/agent/BasicSegment$UpdatableDataGenerator", DoNotGenerateAcw=true)]
		public class UpdatableDataGenerator : global::Java.Lang.Object {
			/// <summary>
			/// The $ in the Java name marks an inner class of BasicSegment. The nested wrapper
			/// keeps its own member table for that class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/BasicSegment$UpdatableDataGenerator", typeof (BasicSegment.UpdatableDataGenerator));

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

			protected UpdatableDataGenerator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment$UpdatableDataGenerator']/constructor[@name='BasicSegment.UpdatableDataGenerator' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe UpdatableDataGenerator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skip creation when the runtime is binding this wrapper to an existing Java
				// object.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				try {
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cached for Java's generateUpdatableData callback.
			/// </summary>
			static Delegate cb_generateUpdatableData_JI;
#pragma warning disable 0169
			static Delegate GetGenerateUpdatableData_JIHandler ()
			{
				if (cb_generateUpdatableData_JI == null)
					cb_generateUpdatableData_JI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJI_L) n_GenerateUpdatableData_JI);
				return cb_generateUpdatableData_JI;
			}

			/// <summary>
			/// Runs when Java calls generateUpdatableData on a managed subclass. NewString turns
			/// the override's managed string into a new Java string local reference, which is
			/// returned to the caller.
			/// </summary>
			static IntPtr n_GenerateUpdatableData_JI (IntPtr jnienv, IntPtr native__this, long sessionStartFromClusterTimeLine, int multiplicity)
			{
				global::Prisatix.Xamarin.Binding.Android.BasicSegment.UpdatableDataGenerator __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.BasicSegment.UpdatableDataGenerator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.GenerateUpdatableData (sessionStartFromClusterTimeLine, multiplicity));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='BasicSegment$UpdatableDataGenerator']/method[@name='generateUpdatableData' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='int']]"
			[Register ("generateUpdatableData", "(JI)Ljava/lang/String;", "GetGenerateUpdatableData_JIHandler")]
			public virtual unsafe string GenerateUpdatableData (long sessionStartFromClusterTimeLine, int multiplicity)
			{
				// The long travels as J and the int as I, matching the (JI) part of the signature.
				// Both are primitives, so nothing needs keeping alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (sessionStartFromClusterTimeLine);
				__args [1] = new JniArgumentValue (multiplicity);
				const string __id = "generateUpdatableData.(JI)Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetString converts the returned java.lang.String and releases its local
				// reference; a null Java string gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}

	}
}
