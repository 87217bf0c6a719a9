/*
 * Exposes a Java metrics object to managed code as a peer class whose members all forward over JNI
 * through one shared JniPeerMembers table, keyed by Java name plus JNI type signature. The
 * field-backed properties read and write Java instance fields directly. The virtual properties and
 * methods call the matching Java methods, and the static members reach a class-level instance
 * getter and a locale formatter. Each overridable Java method has a lazily built, statically
 * cached delegate and an n_ callback; the Register attributes name these, so that Java can call
 * into a managed subclass that overrides the member. Object references cross the boundary as local
 * JNI references with ownership stated per call: results are taken over with TransferLocalRef,
 * caller-owned callback arguments are borrowed with DoNotTransfer, and references created here are
 * deleted in finally blocks.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/metrics/AndroidMetrics", DoNotGenerateAcw=true)]
	public class AndroidMetrics : global::Java.Lang.Object {
		/// <summary>
		/// Single lookup table for this Java class, paired with this managed type. Every field,
		/// method and constructor call below passes it a key of the form name.signature, for
		/// example "batteryLevel.I" for an int field or "getAppVersion.()L…;" for a method. The key
		/// must match the Java declaration exactly, or the lookup fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/metrics/AndroidMetrics", typeof (AndroidMetrics));

		internal static new IntPtr class_ref {
			get {
				// Raw JNI handle of the Java class, taken from the type object inside _members;
				// callers borrow it and must not delete it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The internal members of the underlying Java object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				// Returning the shared table makes the Java.Lang.Object base resolve members
				// against this Java class rather than against java.lang.Object.
				return _members;
			}
		}

		/// <summary>
		/// The <see cref="global::Java.Interop.JniPeerMembers"/> threshold override. Normally, this is the same
		/// as <see cref="JniPeerMembers"/>, however it can be overridden individual JNI
		/// type hierarchy levels can be overridden by <see cref="GetObject{T}(IntPtr, JniHandleOwnership)"/>.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Same class handle as class_ref; the base class uses it as the JNI class that marks
			// this level of the type hierarchy.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The <see cref="global::Java.Interop.JniPeerMembers"/> threshold override. Normally, this is the same
		/// as <see cref="JniPeerMembers"/>, however it can be overridden individual JNI
		/// type hierarchy levels can be overridden by <see cref="GetObject{T}(IntPtr, JniHandleOwnership)"/>.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type registered in _members, which is AndroidMetrics itself; it pairs
			// with ThresholdClass so both describe the same hierarchy level.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one. The transfer argument decides
		/// whether the new peer takes over the passed reference or only copies it. GetObject
		/// reaches this constructor, for example from Instance, when no managed peer exists yet for
		/// a Java object.
		/// </summary>
		protected AndroidMetrics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegates for the Java-to-managed callbacks, one for each overridable Java method. The
		/// matching Get…Handler builds each on first request and reuses it afterwards; holding them
		/// in static fields keeps them reachable for as long as native code may call them.
		/// </summary>
		static Delegate cb_getAppVersion;
		static Delegate cb_setAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_;
		static Delegate cb_getConnType;
		static Delegate cb_getCurrentActivityName;
		static Delegate cb_setCurrentActivityName_Ljava_lang_String_;
		static Delegate cb_isNetworkAvailable;
		static Delegate cb_getScreenMetrics;
		/// <summary>
		/// Kept apart from cb_getConnType because Java overloads getConnType; the suffix encodes
		/// the NetworkInfo parameter so the two delegates never share a slot.
		/// </summary>
		static Delegate cb_getConnType_Landroid_net_NetworkInfo_;
		static Delegate cb_updateBasicMetrics;
		static Delegate cb_updateCommonMetrics;
		static Delegate cb_updateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_;
		static Delegate cb_updateVerboseMetrics;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='batteryLevel']"
		[Register ("batteryLevel")]
		public int BatteryLevel {
			get {
				// Reads the Java field directly by its int descriptor I, bypassing any Java
				// getter; a primitive value involves no JNI reference to release.
				return _members.InstanceFields.GetInt32Value ("batteryLevel.I", this);
			}
			set {
				// Writes the field directly, so any logic a Java setter might run is skipped.
				_members.InstanceFields.SetValue ("batteryLevel.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='connectionType']"
		[Register ("connectionType")]
		public global::Prisatix.Xamarin.Binding.Android.Metrics.ConnectionType ConnectionType {
			get {
				// GetObjectValue yields a new local reference; with TransferLocalRef, GetObject
				// takes it over, so nothing here deletes it.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.ConnectionType> (_members.InstanceFields.GetObjectValue ("connectionType.Lcom/prisatix/android/agent/metrics/ConnectionType;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle creates a local reference owned by this setter. The Java field
				// then holds its own reference to the object, so the finally block frees only the
				// temporary one.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("connectionType.Lcom/prisatix/android/agent/metrics/ConnectionType;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='cpuInformation']"
		[Register ("cpuInformation")]
		public string CpuInformation {
			get {
				// GetString copies the Java string into a managed string and, because of
				// TransferLocalRef, also releases the local reference it was given.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("cpuInformation.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString allocates a Java string as a local reference. The finally block
				// deletes it even when SetValue throws, so repeated writes do not pile up local
				// references.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("cpuInformation.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='deviceCarrier']"
		[Register ("deviceCarrier")]
		public string DeviceCarrier {
			get {
				// Same string read pattern as CpuInformation, keyed on the deviceCarrier field.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("deviceCarrier.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same create, store and delete sequence as the CpuInformation setter.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("deviceCarrier.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='deviceMemoryFree']"
		[Register ("deviceMemoryFree")]
		public global::Java.Lang.Long DeviceMemoryFree {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (_members.InstanceFields.GetObjectValue ("deviceMemoryFree.Ljava/lang/Long;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Converts the boxed value to a temporary local reference, which the finally block
				// deletes once the field holds its own reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("deviceMemoryFree.Ljava/lang/Long;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='deviceMemorySize']"
		[Register ("deviceMemorySize")]
		public global::Java.Lang.Long DeviceMemorySize {
			get {
				// Same boxed-long pattern as DeviceMemoryFree, for the deviceMemorySize field.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (_members.InstanceFields.GetObjectValue ("deviceMemorySize.Ljava/lang/Long;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("deviceMemorySize.Ljava/lang/Long;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='deviceOrientation']"
		[Register ("deviceOrientation")]
		public int DeviceOrientation {
			get {
				// deviceOrientation is a plain int field; the value passes through unchanged, with
				// no meaning attached to it here.
				return _members.InstanceFields.GetInt32Value ("deviceOrientation.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("deviceOrientation.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='deviceRooted']"
		[Register ("deviceRooted")]
		public bool DeviceRooted {
			get {
				// Descriptor Z is the JNI boolean; it maps straight to bool, with no reference
				// handling.
				return _members.InstanceFields.GetBooleanValue ("deviceRooted.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("deviceRooted.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='manufacturer']"
		[Register ("manufacturer")]
		public string Manufacturer {
			get {
				// String field read, as for CpuInformation; ownership of the local reference
				// passes to GetString.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("manufacturer.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("manufacturer.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='modelId']"
		[Register ("modelId")]
		public string ModelId {
			get {
				// Same string field read, keyed on modelId.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("modelId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("modelId.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='networkProtocol']"
		[Register ("networkProtocol")]
		public string NetworkProtocol {
			get {
				// Same string field read, keyed on networkProtocol.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("networkProtocol.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("networkProtocol.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='operatingSystem']"
		[Register ("operatingSystem")]
		public string OperatingSystem {
			get {
				// Same string field read, keyed on operatingSystem.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("operatingSystem.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("operatingSystem.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='osVersion']"
		[Register ("osVersion")]
		public string OsVersion {
			get {
				// Same string field read, keyed on osVersion.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("osVersion.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("osVersion.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/field[@name='userLang']"
		[Register ("userLang")]
		public string UserLang {
			get {
				// Same string field read, keyed on userLang; the static FormatUserLanguage returns
				// a string of the same Java type, but nothing here links the two.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("userLang.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("userLang.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/constructor[@name='AndroidMetrics' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe AndroidMetrics (global::Android.Content.Context ctx) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the Java object came first and the runtime is building
			// its managed peer through this constructor; returning here avoids creating a second
			// Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One stack slot for the single Context argument; it lives only until the method
				// returns, which covers the JNI calls that read it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context goes to Java as a null reference; otherwise only the raw handle
				// is copied, which is why ctx is kept alive in the finally block.
				__args [0] = new JniArgumentValue ((ctx == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctx).Handle);
				// GetType() rather than typeof(AndroidMetrics), so a managed subclass is created
				// as its own Java type; the signature string selects the (Context) constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// Binds the new Java object to this peer before construction finishes, taking over
				// the local reference returned by StartCreateInstance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and arguments;
				// StartCreateInstance, SetHandle and this call must run in this order.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the managed Context wrapper, and so its handle, from being collected
				// before the JNI calls that used the raw handle return.
				global::System.GC.KeepAlive (ctx);
			}
		}

		/// <summary>
		/// Connector named in the Register attribute on the AppVersion getter: it wraps
		/// n_GetAppVersion in a JNI-callable delegate the first time and returns the cached one
		/// afterwards.
		/// </summary>
		static Delegate GetGetAppVersionHandler ()
		{
			if (cb_getAppVersion == null)
				cb_getAppVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAppVersion);
			return cb_getAppVersion;
		}

		static IntPtr n_GetAppVersion (IntPtr jnienv, IntPtr native__this)
		{
			// Finds or creates the managed peer for the calling Java object without taking over
			// its reference, because JNI references passed into a native method belong to that
			// call.
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads AppVersion on the peer, reaching a managed override if there is one, and
			// returns a new local reference as the JNI result.
			return JNIEnv.ToLocalJniHandle (__this.AppVersion);
		}

		/// <summary>
		/// Connector for the AppVersion setter, with the same build-once caching as
		/// GetGetAppVersionHandler.
		/// </summary>
		static Delegate GetSetAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_Handler ()
		{
			if (cb_setAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_ == null)
				cb_setAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_);
			return cb_setAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_;
		}

		static void n_SetAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appVersion)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is borrowed like the receiver, since the Java caller still owns both
			// references.
			global::Prisatix.Xamarin.Binding.Android.Metrics.AppVersion appVersion = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AppVersion> (native_appVersion, JniHandleOwnership.DoNotTransfer);
			__this.AppVersion = appVersion;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='getAppVersion' and count(parameter)=0]"
		public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Metrics.AppVersion AppVersion {
			[Register ("getAppVersion", "()Lcom/prisatix/android/agent/metrics/AppVersion;", "GetGetAppVersionHandler")]
			get {
				// The null argument array reflects a parameterless Java method; the wrapper takes
				// over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AppVersion> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAppVersion.()Lcom/prisatix/android/agent/metrics/AppVersion;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setAppVersion", "(Lcom/prisatix/android/agent/metrics/AppVersion;)V", "GetSetAppVersion_Lcom_prisatix_android_agent_metrics_AppVersion_Handler")] set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null AppVersion becomes a Java null; a non-null one passes only its
					// handle, so the finally block keeps the wrapper alive through the call.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setAppVersion.(Lcom/prisatix/android/agent/metrics/AppVersion;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Connector for the parameterless getConnType, cached in cb_getConnType.
		/// </summary>
		static Delegate GetGetConnTypeHandler ()
		{
			if (cb_getConnType == null)
				cb_getConnType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConnType);
			return cb_getConnType;
		}

		static IntPtr n_GetConnType (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed result back into a local reference that Java receives as the
			// method's return value.
			return JNIEnv.ToLocalJniHandle (__this.ConnType);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='getConnType' and count(parameter)=0]"
		public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Metrics.ConnectionType ConnType {
			[Register ("getConnType", "()Lcom/prisatix/android/agent/metrics/ConnectionType;", "GetGetConnTypeHandler")]
			get {
				// Calls the Java getter instead of reading the connectionType field, so it can
				// differ from the ConnectionType property whenever the getter does not just return
				// the field.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.ConnectionType> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getConnType.()Lcom/prisatix/android/agent/metrics/ConnectionType;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getCurrentActivityName, cached like the others.
		/// </summary>
		static Delegate GetGetCurrentActivityNameHandler ()
		{
			if (cb_getCurrentActivityName == null)
				cb_getCurrentActivityName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentActivityName);
			return cb_getCurrentActivityName;
		}

		static IntPtr n_GetCurrentActivityName (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Strings are not shared across the boundary: NewString builds a fresh Java string
			// from the managed result, and its local reference is the return value.
			return JNIEnv.NewString (__this.CurrentActivityName);
		}

		static Delegate GetSetCurrentActivityName_Ljava_lang_String_Handler ()
		{
			if (cb_setCurrentActivityName_Ljava_lang_String_ == null)
				cb_setCurrentActivityName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCurrentActivityName_Ljava_lang_String_);
			return cb_setCurrentActivityName_Ljava_lang_String_;
		}

		/// <summary>
		/// Connector target for setCurrentActivityName calls coming from Java.
		/// </summary>
		static void n_SetCurrentActivityName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_currentActivityName)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into managed memory without deleting the caller's reference.
			string currentActivityName = JNIEnv.GetString (native_currentActivityName, JniHandleOwnership.DoNotTransfer);
			__this.CurrentActivityName = currentActivityName;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='getCurrentActivityName' and count(parameter)=0]"
		public virtual unsafe string CurrentActivityName {
			[Register ("getCurrentActivityName", "()Ljava/lang/String;", "GetGetCurrentActivityNameHandler")]
			get {
				// The returned string reference is consumed by GetString because of
				// TransferLocalRef.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getCurrentActivityName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setCurrentActivityName", "(Ljava/lang/String;)V", "GetSetCurrentActivityName_Ljava_lang_String_Handler")] set {
				// Created before the try block, so the finally block deletes only a reference that
				// exists.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// The Java setter receives the temporary string, which is deleted afterwards
					// in the finally block.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setCurrentActivityName.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Connector for isNetworkAvailable, cached in cb_isNetworkAvailable.
		/// </summary>
		static Delegate GetIsNetworkAvailableHandler ()
		{
			if (cb_isNetworkAvailable == null)
				cb_isNetworkAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsNetworkAvailable);
			return cb_isNetworkAvailable;
		}

		static bool n_IsNetworkAvailable (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A boolean result needs no reference conversion and is returned as it is.
			return __this.IsNetworkAvailable;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='isNetworkAvailable' and count(parameter)=0]"
		public virtual unsafe bool IsNetworkAvailable {
			[Register ("isNetworkAvailable", "()Z", "GetIsNetworkAvailableHandler")]
			get {
				// Returns the Java boolean directly; no local reference is created or released.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isNetworkAvailable.()Z", this, null);
			}
		}

		/// <summary>
		/// Connector for getScreenMetrics, cached in cb_getScreenMetrics.
		/// </summary>
		static Delegate GetGetScreenMetricsHandler ()
		{
			if (cb_getScreenMetrics == null)
				cb_getScreenMetrics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetScreenMetrics);
			return cb_getScreenMetrics;
		}

		static IntPtr n_GetScreenMetrics (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The ScreenMetrics peer goes back to Java as a new local reference to its underlying
			// Java object.
			return JNIEnv.ToLocalJniHandle (__this.ScreenMetrics);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='getScreenMetrics' and count(parameter)=0]"
		public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics ScreenMetrics {
			[Register ("getScreenMetrics", "()Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics;", "GetGetScreenMetricsHandler")]
			get {
				// The result type comes from another package of the same Java library, and its
				// wrapper takes over the returned reference.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getScreenMetrics.()Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='formatUserLanguage' and count(parameter)=1 and parameter[1][@type='java.util.Locale']]"
		[Register ("formatUserLanguage", "(Ljava/util/Locale;)Ljava/lang/String;", "")]
		public static unsafe string FormatUserLanguage (global::Java.Util.Locale locale)
		{
			// Static Java method, so there is no receiver and no connector; the empty third
			// Register argument means Java never calls back into managed code for it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((locale == null) ? IntPtr.Zero : ((global::Java.Lang.Object) locale).Handle);
				// StaticMethods resolves the call against the class itself; GetString then takes
				// over and releases the returned string reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("formatUserLanguage.(Ljava/util/Locale;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Locale wrapper alive until the static call that received its raw
				// handle has returned.
				global::System.GC.KeepAlive (locale);
			}
		}

		/// <summary>
		/// Connector for the getConnType overload that takes a NetworkInfo, cached in its own field
		/// so it cannot collide with the parameterless overload.
		/// </summary>
		static Delegate GetGetConnType_Landroid_net_NetworkInfo_Handler ()
		{
			if (cb_getConnType_Landroid_net_NetworkInfo_ == null)
				cb_getConnType_Landroid_net_NetworkInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetConnType_Landroid_net_NetworkInfo_);
			return cb_getConnType_Landroid_net_NetworkInfo_;
		}

		static IntPtr n_GetConnType_Landroid_net_NetworkInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_knownNwInfo)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NetworkInfo is borrowed without transfer, like every callback argument in this
			// class.
			global::Android.Net.NetworkInfo knownNwInfo = global::Java.Lang.Object.GetObject<global::Android.Net.NetworkInfo> (native_knownNwInfo, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the possibly overridden managed GetConnType and hands the result back
			// as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetConnType (knownNwInfo));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='getConnType' and count(parameter)=1 and parameter[1][@type='android.net.NetworkInfo']]"
		[Register ("getConnType", "(Landroid/net/NetworkInfo;)Lcom/prisatix/android/agent/metrics/ConnectionType;", "GetGetConnType_Landroid_net_NetworkInfo_Handler")]
		public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Metrics.ConnectionType GetConnType (global::Android.Net.NetworkInfo knownNwInfo)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((knownNwInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) knownNwInfo).Handle);
				// The full signature in the key separates this call from the parameterless
				// getConnType that ConnType uses.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getConnType.(Landroid/net/NetworkInfo;)Lcom/prisatix/android/agent/metrics/ConnectionType;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.ConnectionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the NetworkInfo wrapper alive while Java may still be reading the handle
				// passed in __args.
				global::System.GC.KeepAlive (knownNwInfo);
			}
		}

		/// <summary>
		/// Connector for updateBasicMetrics, cached in cb_updateBasicMetrics.
		/// </summary>
		static Delegate GetUpdateBasicMetricsHandler ()
		{
			if (cb_updateBasicMetrics == null)
				cb_updateBasicMetrics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UpdateBasicMetrics);
			return cb_updateBasicMetrics;
		}

		static void n_UpdateBasicMetrics (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards a Java call to the managed method, so a subclass override runs.
			__this.UpdateBasicMetrics ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='updateBasicMetrics' and count(parameter)=0]"
		[Register ("updateBasicMetrics", "()V", "GetUpdateBasicMetricsHandler")]
		public virtual unsafe void UpdateBasicMetrics ()
		{
			// Void call with no arguments: nothing to convert, keep alive or release.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateBasicMetrics.()V", this, null);
		}

		/// <summary>
		/// Connector for updateCommonMetrics, cached like the others.
		/// </summary>
		static Delegate GetUpdateCommonMetricsHandler ()
		{
			if (cb_updateCommonMetrics == null)
				cb_updateCommonMetrics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UpdateCommonMetrics);
			return cb_updateCommonMetrics;
		}

		static void n_UpdateCommonMetrics (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards a Java call to the managed method, reaching any subclass override.
			__this.UpdateCommonMetrics ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='updateCommonMetrics' and count(parameter)=0]"
		[Register ("updateCommonMetrics", "()V", "GetUpdateCommonMetricsHandler")]
		public virtual unsafe void UpdateCommonMetrics ()
		{
			// Only the name and signature separate this call from the other update methods.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateCommonMetrics.()V", this, null);
		}

		/// <summary>
		/// Connector for updateScreenMetrics, cached in its suffixed field.
		/// </summary>
		static Delegate GetUpdateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_Handler ()
		{
			if (cb_updateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_ == null)
				cb_updateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_);
			return cb_updateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_;
		}

		static void n_UpdateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_ (IntPtr jnienv, IntPtr native__this, IntPtr native_screenMetrics)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The ScreenMetrics argument is borrowed, not owned, and the caller still releases it.
			global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics screenMetrics = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics> (native_screenMetrics, JniHandleOwnership.DoNotTransfer);
			__this.UpdateScreenMetrics (screenMetrics);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='updateScreenMetrics' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.lifecycle.activitytracking.metrics.ScreenMetrics']]"
		[Register ("updateScreenMetrics", "(Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics;)V", "GetUpdateScreenMetrics_Lcom_prisatix_android_lifecycle_activitytracking_metrics_ScreenMetrics_Handler")]
		public virtual unsafe void UpdateScreenMetrics (global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics screenMetrics)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null ScreenMetrics is passed to Java as a null reference; otherwise only the
				// handle is copied into the argument slot.
				__args [0] = new JniArgumentValue ((screenMetrics == null) ? IntPtr.Zero : ((global::Java.Lang.Object) screenMetrics).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("updateScreenMetrics.(Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics;)V", this, __args);
			} finally {
				// Keeps the ScreenMetrics wrapper alive until the Java call that received its
				// handle has returned.
				global::System.GC.KeepAlive (screenMetrics);
			}
		}

		/// <summary>
		/// Connector for updateVerboseMetrics, cached in cb_updateVerboseMetrics.
		/// </summary>
		static Delegate GetUpdateVerboseMetricsHandler ()
		{
			if (cb_updateVerboseMetrics == null)
				cb_updateVerboseMetrics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UpdateVerboseMetrics);
			return cb_updateVerboseMetrics;
		}

		static void n_UpdateVerboseMetrics (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the Java call to the managed method, reaching any subclass override.
			__this.UpdateVerboseMetrics ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='updateVerboseMetrics' and count(parameter)=0]"
		[Register ("updateVerboseMetrics", "()V", "GetUpdateVerboseMetricsHandler")]
		public virtual unsafe void UpdateVerboseMetrics ()
		{
			// Plain void call, like UpdateBasicMetrics and UpdateCommonMetrics.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateVerboseMetrics.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AndroidMetrics']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics Instance {
			[Register ("getInstance", "()Lcom/prisatix/android/agent/metrics/AndroidMetrics;", "")]
			get {
				// Calls the static Java getInstance. GetObject reuses a managed peer already
				// registered for that Java object, or creates one through the protected (IntPtr,
				// JniHandleOwnership) constructor.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/prisatix/android/agent/metrics/AndroidMetrics;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
