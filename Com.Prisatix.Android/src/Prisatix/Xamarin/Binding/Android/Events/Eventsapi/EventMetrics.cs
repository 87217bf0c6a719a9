/*
 * Exposes a Java event-metrics object and its builder to .NET through JNI. EventMetrics has no
 * public constructor. Callers create an EventMetrics.Builder and chain With... calls, each passing
 * one value to the matching Java withX method and returning a Builder. Build then yields an
 * EventMetrics whose read-only properties each call the matching Java getX or isX method. Each
 * class holds one static peer-members table keyed by its JNI class name, and every call finds its
 * Java method there by a name-plus-signature string. Each member also has a lazily created
 * delegate and a static n_ callback so that Java can reach a managed override of that member.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Events.Eventsapi
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']"
	[global::Android.Runtime.Register("com/prisatix/android/agent/events/eventsapi/EventMetrics", DoNotGenerateAcw=true)]
	public class EventMetrics : global::Java.Lang.Object
	{
		/// <summary>
		/// Static, per-class table that resolves and caches Java method IDs from the __id strings
		/// used below. The JNI class name must match the Java class exactly, or the first lookup
		/// fails at run time. It is shared by every EventMetrics instance and by all the property
		/// getters and callbacks in this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/eventsapi/EventMetrics", typeof (EventMetrics));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the peer-members table rather than looked up
		/// again, so it stays the same handle for the life of the process.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns this class's own table so that base Java.Lang.Object logic resolves members
		/// against this Java class and not a base class's table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle the peer machinery compares against when deciding how to dispatch a
		/// call. It comes from the same table as class_ref, so both always name the same class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the Java class, here EventMetrics itself. When the runtime type
		/// of an instance differs (a managed subclass), InvokeVirtual... calls dispatch
		/// non-virtually to this class's Java method, so an override that calls base does not loop
		/// back into itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object: the runtime calls this when a raw handle, such as the
		/// result of Builder.Build, must become an EventMetrics. The transfer argument decides
		/// whether the wrapper takes over the given JNI reference or makes its own.
		/// </summary>
		protected EventMetrics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getAgentFlavor' and count(parameter)=0]"
		public virtual unsafe string AgentFlavor {
			// Ties the getter to Java method getAgentFlavor with no arguments returning String.
			// The third value names the static handler the runtime looks up when a managed
			// subclass overrides this property.
			[Register ("getAgentFlavor", "()Ljava/lang/String;", "GetGetAgentFlavorHandler")]
			get {
				// Lookup key in the form name.signature. The table resolves the method ID once and
				// caches it under this exact string, so any change must keep it equal to the Java
				// declaration.
				const string __id = "getAgentFlavor.()Ljava/lang/String;";
				// Makes a virtual call through the shared table with no argument array, because
				// the Java method takes none. It returns a JNI local reference to the Java String,
				// which may be a null reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java String into a .NET string and releases the local reference
				// (TransferLocalRef), so nothing leaks per call. A Java null becomes a .NET null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate so that it is created once per process and stays referenced
		/// while native code holds it.
		/// </summary>
		static Delegate cb_getAgentFlavor;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the Register attribute above. The runtime calls it only when a managed
		/// type overrides AgentFlavor and the Java side needs a native entry point.
		/// </summary>
		static Delegate GetGetAgentFlavorHandler ()
		{
			// Lazy creation. CreateDelegate wraps n_GetAgentFlavor so that a .NET exception thrown
			// inside it is handed to the Java side rather than crossing the native boundary raw.
			if (cb_getAgentFlavor == null)
				cb_getAgentFlavor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAgentFlavor);
			return cb_getAgentFlavor;
		}

		/// <summary>
		/// Entry point Java calls for an overridden getAgentFlavor. native__this is borrowed from
		/// the JNI caller, hence DoNotTransfer. GetObject finds the managed peer, the virtual
		/// property runs the override, and NewString returns a fresh local reference that JNI frees
		/// when the native method returns.
		/// </summary>
		static IntPtr n_GetAgentFlavor (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AgentFlavor);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getAgentTechnologyType' and count(parameter)=0]"
		public virtual unsafe string AgentTechnologyType {
			// Same pattern as AgentFlavor: binds getAgentTechnologyType, a no-argument method
			// returning String, and names the handler used for overrides.
			[Register ("getAgentTechnologyType", "()Ljava/lang/String;", "GetGetAgentTechnologyTypeHandler")]
			get {
				// The key must match the Java name and signature exactly, or the method lookup
				// fails when the property is first read.
				const string __id = "getAgentTechnologyType.()Ljava/lang/String;";
				// The call returns a local reference that the next step takes over and frees.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts and releases the local reference. A Java null yields null, so callers
				// must allow for a missing value.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Per-process cache of the override callback delegate for AgentTechnologyType.
		/// </summary>
		static Delegate cb_getAgentTechnologyType;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached delegate, building it the first time the runtime asks.
		/// </summary>
		static Delegate GetGetAgentTechnologyTypeHandler ()
		{
			if (cb_getAgentTechnologyType == null)
				cb_getAgentTechnologyType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAgentTechnologyType);
			return cb_getAgentTechnologyType;
		}

		/// <summary>
		/// Resolves the managed peer of the borrowed Java reference, reads its (possibly
		/// overridden) AgentTechnologyType, and hands Java a new local String reference.
		/// </summary>
		static IntPtr n_GetAgentTechnologyType (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AgentTechnologyType);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getAgentVersion' and count(parameter)=0]"
		public virtual unsafe string AgentVersion {
			// Binds getAgentVersion, a no-argument method returning String.
			[Register ("getAgentVersion", "()Ljava/lang/String;", "GetGetAgentVersionHandler")]
			get {
				// Name-plus-signature key for the cached method ID. It has the same shape as every
				// other getter key in this class.
				const string __id = "getAgentVersion.()Ljava/lang/String;";
				// Virtual call. For a managed subclass instance this becomes a non-virtual call to
				// the Java implementation, as set up by ThresholdType.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Takes ownership of the returned local reference and turns it into a .NET string,
				// or null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the AgentVersion override path.
		/// </summary>
		static Delegate cb_getAgentVersion;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the wrapped delegate the first time a managed override of AgentVersion is
		/// registered.
		/// </summary>
		static Delegate GetGetAgentVersionHandler ()
		{
			if (cb_getAgentVersion == null)
				cb_getAgentVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAgentVersion);
			return cb_getAgentVersion;
		}

		/// <summary>
		/// Java-to-.NET bridge for getAgentVersion. The caller's reference is only borrowed, and
		/// the returned string handle is a new local reference.
		/// </summary>
		static IntPtr n_GetAgentVersion (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AgentVersion);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getAppBundle' and count(parameter)=0]"
		public virtual unsafe string AppBundle {
			// Binds getAppBundle, a no-argument method returning String.
			[Register ("getAppBundle", "()Ljava/lang/String;", "GetGetAppBundleHandler")]
			get {
				// Lookup key for getAppBundle. The signature part, ()Ljava/lang/String;, must stay
				// in sync with the Java return type.
				const string __id = "getAppBundle.()Ljava/lang/String;";
				// Calls the Java getter and receives a local reference to its String result.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Turns the result into a .NET string and deletes the local reference. Java null
				// maps to null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the AppBundle callback, kept alive by this static field.
		/// </summary>
		static Delegate cb_getAppBundle;
#pragma warning disable 0169
		/// <summary>
		/// Handler lookup target named by the Register attribute on AppBundle.
		/// </summary>
		static Delegate GetGetAppBundleHandler ()
		{
			if (cb_getAppBundle == null)
				cb_getAppBundle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAppBundle);
			return cb_getAppBundle;
		}

		/// <summary>
		/// Called from Java when a managed subclass overrides AppBundle. It reads the managed value
		/// and returns it as a new Java String.
		/// </summary>
		static IntPtr n_GetAppBundle (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AppBundle);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getAppShortVersion' and count(parameter)=0]"
		public virtual unsafe string AppShortVersion {
			// Binds getAppShortVersion, a no-argument method returning String.
			[Register ("getAppShortVersion", "()Ljava/lang/String;", "GetGetAppShortVersionHandler")]
			get {
				// Cache key for the getAppShortVersion method ID.
				const string __id = "getAppShortVersion.()Ljava/lang/String;";
				// One JNI call with no arguments. The result is a local reference, or null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java text and releases the reference in one step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static cache for the AppShortVersion callback delegate.
		/// </summary>
		static Delegate cb_getAppShortVersion;
#pragma warning disable 0169
		/// <summary>
		/// Creates the exception-wrapping delegate on first demand and reuses it afterwards.
		/// </summary>
		static Delegate GetGetAppShortVersionHandler ()
		{
			if (cb_getAppShortVersion == null)
				cb_getAppShortVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAppShortVersion);
			return cb_getAppShortVersion;
		}

		/// <summary>
		/// Native entry for an overridden getAppShortVersion. The this-reference is not owned here,
		/// and NewString's result becomes the JNI return value.
		/// </summary>
		static IntPtr n_GetAppShortVersion (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AppShortVersion);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getAppVersion' and count(parameter)=0]"
		public virtual unsafe string AppVersion {
			// Binds getAppVersion, a no-argument method returning String.
			[Register ("getAppVersion", "()Ljava/lang/String;", "GetGetAppVersionHandler")]
			get {
				// Key used by the peer table to find and cache getAppVersion.
				const string __id = "getAppVersion.()Ljava/lang/String;";
				// Invokes getAppVersion and receives a local reference to the result.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts and frees the result. A missing Java value arrives as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache used only on the override path for AppVersion.
		/// </summary>
		static Delegate cb_getAppVersion;
#pragma warning disable 0169
		/// <summary>
		/// Runtime-facing factory for the AppVersion callback delegate.
		/// </summary>
		static Delegate GetGetAppVersionHandler ()
		{
			if (cb_getAppVersion == null)
				cb_getAppVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAppVersion);
			return cb_getAppVersion;
		}

		/// <summary>
		/// Bridges a Java getAppVersion call to the managed property. GetObject with DoNotTransfer
		/// leaves the caller's reference untouched.
		/// </summary>
		static IntPtr n_GetAppVersion (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AppVersion);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getApplicationId' and count(parameter)=0]"
		public virtual unsafe string ApplicationId {
			// Binds getApplicationId, a no-argument method returning String.
			[Register ("getApplicationId", "()Ljava/lang/String;", "GetGetApplicationIdHandler")]
			get {
				// Name and JNI signature for getApplicationId. Both parts are needed because Java
				// resolves methods by name and signature together.
				const string __id = "getApplicationId.()Ljava/lang/String;";
				// Performs the JNI call. The returned reference is local to the current JNI frame.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Frees the local reference after copying it into a .NET string, or null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static holder for the ApplicationId callback delegate.
		/// </summary>
		static Delegate cb_getApplicationId;
#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate the runtime registers as the native implementation when
		/// ApplicationId is overridden.
		/// </summary>
		static Delegate GetGetApplicationIdHandler ()
		{
			if (cb_getApplicationId == null)
				cb_getApplicationId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetApplicationId);
			return cb_getApplicationId;
		}

		/// <summary>
		/// Returns the managed ApplicationId to Java as a newly allocated local String reference.
		/// </summary>
		static IntPtr n_GetApplicationId (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ApplicationId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getDeviceBatteryLevel' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Integer DeviceBatteryLevel {
			// Binds getDeviceBatteryLevel, which returns a boxed java.lang.Integer, not a
			// primitive int, so the value can be absent.
			[Register ("getDeviceBatteryLevel", "()Ljava/lang/Integer;", "GetGetDeviceBatteryLevelHandler")]
			get {
				// The signature ends in Ljava/lang/Integer;, an object type, which is why this
				// getter goes through the object-returning call path.
				const string __id = "getDeviceBatteryLevel.()Ljava/lang/Integer;";
				// Returns a local reference to an Integer object, or a null reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the Integer in a Java.Lang.Integer peer and takes over the local
				// reference. A Java Integer holding 85 comes back as a wrapper whose IntValue() is
				// 85, while a Java null gives a .NET null.
				return global::Java.Lang.Object.GetObject<Java.Lang.Integer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the DeviceBatteryLevel override path.
		/// </summary>
		static Delegate cb_getDeviceBatteryLevel;
#pragma warning disable 0169
		/// <summary>
		/// Builds the DeviceBatteryLevel callback delegate on first request.
		/// </summary>
		static Delegate GetGetDeviceBatteryLevelHandler ()
		{
			if (cb_getDeviceBatteryLevel == null)
				cb_getDeviceBatteryLevel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceBatteryLevel);
			return cb_getDeviceBatteryLevel;
		}

		/// <summary>
		/// Returns the managed Integer to Java. ToLocalJniHandle makes a new local reference from
		/// the wrapper, and a null wrapper becomes a null handle.
		/// </summary>
		static IntPtr n_GetDeviceBatteryLevel (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DeviceBatteryLevel);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getDeviceManufacturer' and count(parameter)=0]"
		public virtual unsafe string DeviceManufacturer {
			// Binds getDeviceManufacturer, a no-argument method returning String.
			[Register ("getDeviceManufacturer", "()Ljava/lang/String;", "GetGetDeviceManufacturerHandler")]
			get {
				// Lookup key for getDeviceManufacturer in the shared table.
				const string __id = "getDeviceManufacturer.()Ljava/lang/String;";
				// Virtual JNI call with no arguments. The result is a local String reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies and releases the reference. A Java null yields null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static cache of the DeviceManufacturer callback delegate.
		/// </summary>
		static Delegate cb_getDeviceManufacturer;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the runtime with the native entry point for an overridden DeviceManufacturer.
		/// </summary>
		static Delegate GetGetDeviceManufacturerHandler ()
		{
			if (cb_getDeviceManufacturer == null)
				cb_getDeviceManufacturer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceManufacturer);
			return cb_getDeviceManufacturer;
		}

		/// <summary>
		/// Reads the managed DeviceManufacturer for the Java object and returns it as a new Java
		/// String.
		/// </summary>
		static IntPtr n_GetDeviceManufacturer (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DeviceManufacturer);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getDeviceModelIdentifier' and count(parameter)=0]"
		public virtual unsafe string DeviceModelIdentifier {
			// Binds getDeviceModelIdentifier, a no-argument method returning String.
			[Register ("getDeviceModelIdentifier", "()Ljava/lang/String;", "GetGetDeviceModelIdentifierHandler")]
			get {
				// Key for getDeviceModelIdentifier. It must equal the Java method's name and
				// descriptor.
				const string __id = "getDeviceModelIdentifier.()Ljava/lang/String;";
				// Calls the Java getter and receives a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the Java String to .NET and deletes the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the DeviceModelIdentifier callback.
		/// </summary>
		static Delegate cb_getDeviceModelIdentifier;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and returns the DeviceModelIdentifier callback delegate.
		/// </summary>
		static Delegate GetGetDeviceModelIdentifierHandler ()
		{
			if (cb_getDeviceModelIdentifier == null)
				cb_getDeviceModelIdentifier = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceModelIdentifier);
			return cb_getDeviceModelIdentifier;
		}

		/// <summary>
		/// Native-side bridge that returns the managed DeviceModelIdentifier as a fresh local
		/// String reference.
		/// </summary>
		static IntPtr n_GetDeviceModelIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DeviceModelIdentifier);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getInstanceId' and count(parameter)=0]"
		public virtual unsafe string InstanceId {
			// Binds getInstanceId, a no-argument method returning String.
			[Register ("getInstanceId", "()Ljava/lang/String;", "GetGetInstanceIdHandler")]
			get {
				// Key used to resolve getInstanceId once and then reuse the cached ID.
				const string __id = "getInstanceId.()Ljava/lang/String;";
				// Makes the call and receives a local reference to the Java result.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies out the text and frees the reference. Null passes through as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static field keeping the InstanceId callback delegate alive and reused.
		/// </summary>
		static Delegate cb_getInstanceId;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in InstanceId's Register attribute, returning the cached or new delegate.
		/// </summary>
		static Delegate GetGetInstanceIdHandler ()
		{
			if (cb_getInstanceId == null)
				cb_getInstanceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInstanceId);
			return cb_getInstanceId;
		}

		/// <summary>
		/// Java entry for an overridden getInstanceId. It borrows native__this and returns a new
		/// local String.
		/// </summary>
		static IntPtr n_GetInstanceId (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InstanceId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='isDeviceRooted' and count(parameter)=0]"
		public virtual unsafe bool IsDeviceRooted {
			// Binds isDeviceRooted, whose Java result is the primitive boolean (signature ()Z) and
			// can never be null.
			[Register ("isDeviceRooted", "()Z", "GetIsDeviceRootedHandler")]
			get {
				// Key for isDeviceRooted. Z in the signature marks a primitive boolean return.
				const string __id = "isDeviceRooted.()Z";
				// Uses the boolean call path, which returns the value directly with no reference
				// to convert or release.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Delegate cache for the IsDeviceRooted callback. Its delegate type ends in bool rather
		/// than IntPtr because the return is primitive.
		/// </summary>
		static Delegate cb_isDeviceRooted;
#pragma warning disable 0169
		/// <summary>
		/// Creates the IsDeviceRooted callback delegate once and returns it.
		/// </summary>
		static Delegate GetIsDeviceRootedHandler ()
		{
			if (cb_isDeviceRooted == null)
				cb_isDeviceRooted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDeviceRooted);
			return cb_isDeviceRooted;
		}

		/// <summary>
		/// Returns the managed IsDeviceRooted straight to Java. A bool needs no handle conversion.
		/// </summary>
		static bool n_IsDeviceRooted (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsDeviceRooted;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getOsName' and count(parameter)=0]"
		public virtual unsafe string OsName {
			// Binds getOsName, a no-argument method returning String.
			[Register ("getOsName", "()Ljava/lang/String;", "GetGetOsNameHandler")]
			get {
				// Lookup key for getOsName.
				const string __id = "getOsName.()Ljava/lang/String;";
				// Virtual call that returns a local reference to the Java String.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the result into .NET and releases the local reference. Java null maps to
				// null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static cache for the OsName callback delegate.
		/// </summary>
		static Delegate cb_getOsName;
#pragma warning disable 0169
		/// <summary>
		/// Runtime hook that hands back the OsName callback, creating it on first use.
		/// </summary>
		static Delegate GetGetOsNameHandler ()
		{
			if (cb_getOsName == null)
				cb_getOsName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOsName);
			return cb_getOsName;
		}

		/// <summary>
		/// Bridges Java's getOsName to the managed override and returns a new local String
		/// reference.
		/// </summary>
		static IntPtr n_GetOsName (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OsName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getOsVersion' and count(parameter)=0]"
		public virtual unsafe string OsVersion {
			// Binds getOsVersion, a no-argument method returning String.
			[Register ("getOsVersion", "()Ljava/lang/String;", "GetGetOsVersionHandler")]
			get {
				// Cache key for getOsVersion's method ID.
				const string __id = "getOsVersion.()Ljava/lang/String;";
				// JNI call with no arguments, returning a local String reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts and frees the reference in one step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the OsVersion override path.
		/// </summary>
		static Delegate cb_getOsVersion;
#pragma warning disable 0169
		/// <summary>
		/// Builds or reuses the OsVersion callback delegate.
		/// </summary>
		static Delegate GetGetOsVersionHandler ()
		{
			if (cb_getOsVersion == null)
				cb_getOsVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOsVersion);
			return cb_getOsVersion;
		}

		/// <summary>
		/// Returns the managed OsVersion to Java as a newly created local String reference.
		/// </summary>
		static IntPtr n_GetOsVersion (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OsVersion);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getSchemaVersion' and count(parameter)=0]"
		public virtual unsafe string SchemaVersion {
			// Binds getSchemaVersion, a no-argument method returning String.
			[Register ("getSchemaVersion", "()Ljava/lang/String;", "GetGetSchemaVersionHandler")]
			get {
				// Lookup key for getSchemaVersion in the shared peer table.
				const string __id = "getSchemaVersion.()Ljava/lang/String;";
				// Invokes the Java getter and receives a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Releases the reference after copying its text. A null result stays null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static holder for the SchemaVersion callback delegate.
		/// </summary>
		static Delegate cb_getSchemaVersion;
#pragma warning disable 0169
		/// <summary>
		/// Creates the SchemaVersion callback delegate on first request.
		/// </summary>
		static Delegate GetGetSchemaVersionHandler ()
		{
			if (cb_getSchemaVersion == null)
				cb_getSchemaVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSchemaVersion);
			return cb_getSchemaVersion;
		}

		/// <summary>
		/// Java-to-.NET bridge for getSchemaVersion. The this-reference is borrowed and the result
		/// is a new local reference.
		/// </summary>
		static IntPtr n_GetSchemaVersion (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SchemaVersion);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getSessionId' and count(parameter)=0]"
		public virtual unsafe string SessionId {
			// Binds getSessionId, a no-argument method returning String.
			[Register ("getSessionId", "()Ljava/lang/String;", "GetGetSessionIdHandler")]
			get {
				// Name-plus-signature key for getSessionId.
				const string __id = "getSessionId.()Ljava/lang/String;";
				// Calls the Java getter and receives a local String reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Turns the Java String into .NET text and frees the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the SessionId callback.
		/// </summary>
		static Delegate cb_getSessionId;
#pragma warning disable 0169
		/// <summary>
		/// Returns the SessionId callback delegate, building it lazily.
		/// </summary>
		static Delegate GetGetSessionIdHandler ()
		{
			if (cb_getSessionId == null)
				cb_getSessionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSessionId);
			return cb_getSessionId;
		}

		/// <summary>
		/// Native entry for an overridden getSessionId, returning the managed value as a Java
		/// String.
		/// </summary>
		static IntPtr n_GetSessionId (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SessionId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics']/method[@name='getWindowOrientation' and count(parameter)=0]"
		public virtual unsafe string WindowOrientation {
			// Binds getWindowOrientation, a no-argument method returning String.
			[Register ("getWindowOrientation", "()Ljava/lang/String;", "GetGetWindowOrientationHandler")]
			get {
				// Lookup key for getWindowOrientation.
				const string __id = "getWindowOrientation.()Ljava/lang/String;";
				// Virtual JNI call that yields a local String reference or null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies and releases the result. Java null maps to null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static cache of the WindowOrientation callback delegate.
		/// </summary>
		static Delegate cb_getWindowOrientation;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by WindowOrientation's Register attribute. It creates the delegate once.
		/// </summary>
		static Delegate GetGetWindowOrientationHandler ()
		{
			if (cb_getWindowOrientation == null)
				cb_getWindowOrientation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWindowOrientation);
			return cb_getWindowOrientation;
		}

		/// <summary>
		/// Bridges Java's getWindowOrientation to the managed property and returns a new local
		/// String.
		/// </summary>
		static IntPtr n_GetWindowOrientation (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).WindowOrientation);
		}
#pragma warning restore 0169

		// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']"
		[global::Android.Runtime.Register ("com/prisatix/android/agent/events/eventsapi/EventMetrics$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object
		{
			/// <summary>
			/// Builder's own peer-members table, keyed by the nested Java class name (with $). It
			/// is separate from EventMetrics' table, so the Builder's __id strings are resolved
			/// only against the Builder class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/eventsapi/EventMetrics$Builder", typeof (Builder));

			/// <summary>
			/// JNI handle of the Java Builder class, taken from the Builder's table.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Points the base object logic at the Builder's own member table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Java class handle used with ThresholdType to choose between virtual and non-virtual
			/// dispatch for Builder calls.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with the Java Builder. A managed subclass differs from it, and
			/// then calls go non-virtually to the Java methods.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Builder. GetObject uses it when a withX call returns a
			/// Builder that has no managed peer yet.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/constructor[@name='EventMetrics.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call leaves Handle zero for ordinary construction. A non-zero Handle
				// means the Java object already exists and this peer is being attached to it, so
				// creating a second Java object must be skipped.
				if (Handle != IntPtr.Zero)
					return;

				// JNI signature of the Java no-argument constructor.
				const string __id = "()V";
				// Allocates the Java object. Passing GetType() lets a managed subclass get an
				// instance of its own Java counterpart class instead of the plain Builder.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), null);
				// Adopts the new local reference as this peer's handle before the Java constructor
				// runs, so any callback during construction can already find this managed object.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the allocated object. It must come after SetHandle,
				// and until it completes the Java object is allocated but not initialised.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/prisatix/android/agent/events/eventsapi/EventMetrics;", "GetBuildHandler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics Build ()
			{
				// Key for build. Its return descriptor names the outer EventMetrics Java class.
				const string __id = "build.()Lcom/prisatix/android/agent/events/eventsapi/EventMetrics;";
				// Calls the Java build method with no arguments. The result is a local reference
				// to an EventMetrics object, or null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the result as EventMetrics, reusing a peer already registered for that
				// Java object or else creating one with the protected wrapping constructor, and
				// takes over the local reference.
				return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for the Build override path.
			/// </summary>
			static Delegate cb_build;
	#pragma warning disable 0169
			/// <summary>
			/// Handler named by Build's Register attribute. It creates the callback once and reuses
			/// it.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Java entry for an overridden build. It runs the managed Build and converts the
			/// returned EventMetrics to a new local handle, or a null handle when Build returns
			/// null.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Build ());
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withAgentFlavor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withAgentFlavor", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithAgentFlavor_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithAgentFlavor (string agentFlavor)
			{
				// Key for withAgentFlavor, which takes one String and returns a Builder.
				const string __id = "withAgentFlavor.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Creates a Java String from the argument. A null string becomes IntPtr.Zero,
				// which Java receives as null, so callers can clear a value by passing null.
				IntPtr native_agentFlavor = JNIEnv.NewString (agentFlavor);
				// The try block guarantees the local String reference is deleted even if the JNI
				// call throws.
				try {
					// One-slot argument buffer on the stack, sized to the single parameter and
					// valid only inside this method.
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_agentFlavor);
					// Calls the Java method with the String argument and receives a local
					// reference to the returned Builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder. If Java returns the same object, GetObject finds
					// the already registered peer rather than creating a second one.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the local String reference. Without this, each call would hold a
					// reference until the JNI frame ends.
					JNIEnv.DeleteLocalRef (native_agentFlavor);
				}
			}

			/// <summary>
			/// Delegate cache for the WithAgentFlavor callback. Its three-IntPtr-in delegate type
			/// reflects the env, this and String arguments.
			/// </summary>
			static Delegate cb_withAgentFlavor_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Returns the WithAgentFlavor callback delegate, creating it on first request.
			/// </summary>
			static Delegate GetWithAgentFlavor_Ljava_lang_String_Handler ()
			{
				if (cb_withAgentFlavor_Ljava_lang_String_ == null)
					cb_withAgentFlavor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAgentFlavor_Ljava_lang_String_);
				return cb_withAgentFlavor_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withAgentFlavor. Both incoming references belong to the
			/// JNI caller, so neither is released here.
			/// </summary>
			static IntPtr n_WithAgentFlavor_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_agentFlavor)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the Java argument into .NET without taking ownership (DoNotTransfer). A
				// null reference yields null.
				string agentFlavor = JNIEnv.GetString (native_agentFlavor, JniHandleOwnership.DoNotTransfer);
				// Runs the managed override and returns its Builder to Java as a new local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.WithAgentFlavor (agentFlavor));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withAgentTechnologyType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withAgentTechnologyType", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithAgentTechnologyType_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithAgentTechnologyType (string agentTechnologyType)
			{
				// Key for withAgentTechnologyType(String).
				const string __id = "withAgentTechnologyType.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Allocates the Java String argument. Null input gives a zero handle, passed to
				// Java as null.
				IntPtr native_agentTechnologyType = JNIEnv.NewString (agentTechnologyType);
				// Ensures the argument reference is freed whatever the call does.
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Places the String handle in the single argument slot.
					__args [0] = new JniArgumentValue (native_agentTechnologyType);
					// Invokes the Java setter and receives the Builder it returns.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder, taking ownership of its local reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the argument's local reference.
					JNIEnv.DeleteLocalRef (native_agentTechnologyType);
				}
			}

			/// <summary>
			/// Cached callback delegate for WithAgentTechnologyType.
			/// </summary>
			static Delegate cb_withAgentTechnologyType_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Builds the callback delegate once and returns it thereafter.
			/// </summary>
			static Delegate GetWithAgentTechnologyType_Ljava_lang_String_Handler ()
			{
				if (cb_withAgentTechnologyType_Ljava_lang_String_ == null)
					cb_withAgentTechnologyType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAgentTechnologyType_Ljava_lang_String_);
				return cb_withAgentTechnologyType_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridges an overridden withAgentTechnologyType from Java: it resolves the peer,
			/// converts the borrowed String, and calls the managed method.
			/// </summary>
			static IntPtr n_WithAgentTechnologyType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_agentTechnologyType)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string agentTechnologyType = JNIEnv.GetString (native_agentTechnologyType, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result as a new local reference, or a null handle.
				return JNIEnv.ToLocalJniHandle (__this.WithAgentTechnologyType (agentTechnologyType));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withAgentVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withAgentVersion", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithAgentVersion_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithAgentVersion (string agentVersion)
			{
				// Key for withAgentVersion(String).
				const string __id = "withAgentVersion.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Creates the Java String that carries the argument. It is freed in the finally
				// block.
				IntPtr native_agentVersion = JNIEnv.NewString (agentVersion);
				try {
					// Stack buffer holding the one JNI argument.
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_agentVersion);
					// Calls withAgentVersion on the Java Builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Converts the returned reference to a Builder peer.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the argument reference on both normal and exceptional exit.
					JNIEnv.DeleteLocalRef (native_agentVersion);
				}
			}

			/// <summary>
			/// Delegate cache for the WithAgentVersion callback.
			/// </summary>
			static Delegate cb_withAgentVersion_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Returns the cached WithAgentVersion delegate, creating it if absent.
			/// </summary>
			static Delegate GetWithAgentVersion_Ljava_lang_String_Handler ()
			{
				if (cb_withAgentVersion_Ljava_lang_String_ == null)
					cb_withAgentVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAgentVersion_Ljava_lang_String_);
				return cb_withAgentVersion_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-side entry for an overridden withAgentVersion.
			/// </summary>
			static IntPtr n_WithAgentVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_agentVersion)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Borrows the Java String and copies it into .NET without freeing the caller's
				// reference.
				string agentVersion = JNIEnv.GetString (native_agentVersion, JniHandleOwnership.DoNotTransfer);
				// Calls the managed method and returns its Builder as a new local handle.
				return JNIEnv.ToLocalJniHandle (__this.WithAgentVersion (agentVersion));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withAppBundle' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withAppBundle", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithAppBundle_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithAppBundle (string appBundle)
			{
				// Key for withAppBundle(String).
				const string __id = "withAppBundle.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Argument String for Java. Null input is passed through as a Java null.
				IntPtr native_appBundle = JNIEnv.NewString (appBundle);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Stores the String handle as the only argument.
					__args [0] = new JniArgumentValue (native_appBundle);
					// Calls withAppBundle and receives the returned Builder reference.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps or reuses the Builder peer for the returned reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the argument reference after the call.
					JNIEnv.DeleteLocalRef (native_appBundle);
				}
			}

			/// <summary>
			/// Cached delegate for the WithAppBundle callback.
			/// </summary>
			static Delegate cb_withAppBundle_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the WithAppBundle callback delegate.
			/// </summary>
			static Delegate GetWithAppBundle_Ljava_lang_String_Handler ()
			{
				if (cb_withAppBundle_Ljava_lang_String_ == null)
					cb_withAppBundle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAppBundle_Ljava_lang_String_);
				return cb_withAppBundle_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge for Java calls to an overridden withAppBundle.
			/// </summary>
			static IntPtr n_WithAppBundle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appBundle)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the borrowed Java String argument into .NET.
				string appBundle = JNIEnv.GetString (native_appBundle, JniHandleOwnership.DoNotTransfer);
				// Returns the managed Builder result to Java as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithAppBundle (appBundle));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withAppShortVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withAppShortVersion", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithAppShortVersion_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithAppShortVersion (string appShortVersion)
			{
				// Key for withAppShortVersion(String).
				const string __id = "withAppShortVersion.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Creates the Java String argument, freed in the finally block.
				IntPtr native_appShortVersion = JNIEnv.NewString (appShortVersion);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Single argument slot set to the String handle.
					__args [0] = new JniArgumentValue (native_appShortVersion);
					// Invokes withAppShortVersion on the Java side.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the Builder returned by Java.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the argument's local reference.
					JNIEnv.DeleteLocalRef (native_appShortVersion);
				}
			}

			/// <summary>
			/// Delegate cache for the WithAppShortVersion callback.
			/// </summary>
			static Delegate cb_withAppShortVersion_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Creates the WithAppShortVersion delegate once and returns it.
			/// </summary>
			static Delegate GetWithAppShortVersion_Ljava_lang_String_Handler ()
			{
				if (cb_withAppShortVersion_Ljava_lang_String_ == null)
					cb_withAppShortVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAppShortVersion_Ljava_lang_String_);
				return cb_withAppShortVersion_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withAppShortVersion. References arriving here are
			/// borrowed.
			/// </summary>
			static IntPtr n_WithAppShortVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appShortVersion)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the Java argument without taking its reference.
				string appShortVersion = JNIEnv.GetString (native_appShortVersion, JniHandleOwnership.DoNotTransfer);
				// Hands the managed result back to Java as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithAppShortVersion (appShortVersion));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withAppVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withAppVersion", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithAppVersion_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithAppVersion (string appVersion)
			{
				// Key for withAppVersion(String).
				const string __id = "withAppVersion.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Java String for the argument. If appVersion is null, the handle is zero and Java
				// sees null.
				IntPtr native_appVersion = JNIEnv.NewString (appVersion);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Places the handle in the argument buffer.
					__args [0] = new JniArgumentValue (native_appVersion);
					// Calls withAppVersion through the Builder's peer table.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Takes over the returned Builder reference and wraps it.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the argument reference regardless of outcome.
					JNIEnv.DeleteLocalRef (native_appVersion);
				}
			}

			/// <summary>
			/// Delegate cache for the WithAppVersion callback.
			/// </summary>
			static Delegate cb_withAppVersion_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Returns the WithAppVersion callback delegate, building it on first use.
			/// </summary>
			static Delegate GetWithAppVersion_Ljava_lang_String_Handler ()
			{
				if (cb_withAppVersion_Ljava_lang_String_ == null)
					cb_withAppVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAppVersion_Ljava_lang_String_);
				return cb_withAppVersion_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridges Java's withAppVersion to a managed override.
			/// </summary>
			static IntPtr n_WithAppVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appVersion)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the borrowed argument as a .NET string.
				string appVersion = JNIEnv.GetString (native_appVersion, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result as a local JNI handle.
				return JNIEnv.ToLocalJniHandle (__this.WithAppVersion (appVersion));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withApplicationId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withApplicationId", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithApplicationId_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithApplicationId (string applicationId)
			{
				// Key for withApplicationId(String).
				const string __id = "withApplicationId.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Allocates the Java String argument, released in the finally block.
				IntPtr native_applicationId = JNIEnv.NewString (applicationId);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Sets the one JNI argument.
					__args [0] = new JniArgumentValue (native_applicationId);
					// Calls withApplicationId on the Java Builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the argument reference.
					JNIEnv.DeleteLocalRef (native_applicationId);
				}
			}

			/// <summary>
			/// Delegate cache for the WithApplicationId callback.
			/// </summary>
			static Delegate cb_withApplicationId_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the WithApplicationId callback delegate.
			/// </summary>
			static Delegate GetWithApplicationId_Ljava_lang_String_Handler ()
			{
				if (cb_withApplicationId_Ljava_lang_String_ == null)
					cb_withApplicationId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithApplicationId_Ljava_lang_String_);
				return cb_withApplicationId_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withApplicationId.
			/// </summary>
			static IntPtr n_WithApplicationId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_applicationId)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the borrowed Java String into .NET.
				string applicationId = JNIEnv.GetString (native_applicationId, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result to Java as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithApplicationId (applicationId));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withDeviceBatteryLevel' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
			[Register ("withDeviceBatteryLevel", "(Ljava/lang/Integer;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithDeviceBatteryLevel_Ljava_lang_Integer_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithDeviceBatteryLevel (global::Java.Lang.Integer deviceBatteryLevel)
			{
				// Key for withDeviceBatteryLevel, which takes a boxed java.lang.Integer so the
				// level can be left unset.
				const string __id = "withDeviceBatteryLevel.(Ljava/lang/Integer;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// No String is created here. The finally block exists only to keep the Integer
				// wrapper reachable until the call is done.
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Passes the wrapper's existing handle, or a zero handle for null, which Java
					// receives as a null Integer. The handle is borrowed, not copied, so it must
					// not be freed here.
					__args [0] = new JniArgumentValue ((deviceBatteryLevel == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceBatteryLevel).Handle);
					// Calls withDeviceBatteryLevel with the Integer argument.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the Builder returned by Java.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the Integer wrapper alive through the JNI call, so it cannot be
					// collected and its handle released while Java is still using it.
					GC.KeepAlive (deviceBatteryLevel);
				}
			}

			/// <summary>
			/// Delegate cache for the WithDeviceBatteryLevel callback.
			/// </summary>
			static Delegate cb_withDeviceBatteryLevel_Ljava_lang_Integer_;
	#pragma warning disable 0169
			/// <summary>
			/// Creates the WithDeviceBatteryLevel delegate once and returns it.
			/// </summary>
			static Delegate GetWithDeviceBatteryLevel_Ljava_lang_Integer_Handler ()
			{
				if (cb_withDeviceBatteryLevel_Ljava_lang_Integer_ == null)
					cb_withDeviceBatteryLevel_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDeviceBatteryLevel_Ljava_lang_Integer_);
				return cb_withDeviceBatteryLevel_Ljava_lang_Integer_;
			}

			/// <summary>
			/// Java entry for an overridden withDeviceBatteryLevel.
			/// </summary>
			static IntPtr n_WithDeviceBatteryLevel_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceBatteryLevel)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the borrowed Integer reference without taking ownership. A null reference
				// gives a null wrapper.
				global::Java.Lang.Integer deviceBatteryLevel = global::Java.Lang.Object.GetObject<Java.Lang.Integer> (native_deviceBatteryLevel, JniHandleOwnership.DoNotTransfer);
				// Runs the managed method and returns its Builder as a local handle.
				return JNIEnv.ToLocalJniHandle (__this.WithDeviceBatteryLevel (deviceBatteryLevel));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withDeviceManufacturer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withDeviceManufacturer", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithDeviceManufacturer_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithDeviceManufacturer (string deviceManufacturer)
			{
				// Key for withDeviceManufacturer(String).
				const string __id = "withDeviceManufacturer.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Creates the Java String argument. Null input becomes a zero handle.
				IntPtr native_deviceManufacturer = JNIEnv.NewString (deviceManufacturer);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Stores the handle as the sole argument.
					__args [0] = new JniArgumentValue (native_deviceManufacturer);
					// Invokes withDeviceManufacturer on the Java side.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the argument's local reference.
					JNIEnv.DeleteLocalRef (native_deviceManufacturer);
				}
			}

			/// <summary>
			/// Delegate cache for the WithDeviceManufacturer callback.
			/// </summary>
			static Delegate cb_withDeviceManufacturer_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Returns the cached or newly built WithDeviceManufacturer delegate.
			/// </summary>
			static Delegate GetWithDeviceManufacturer_Ljava_lang_String_Handler ()
			{
				if (cb_withDeviceManufacturer_Ljava_lang_String_ == null)
					cb_withDeviceManufacturer_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDeviceManufacturer_Ljava_lang_String_);
				return cb_withDeviceManufacturer_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge for Java calls to an overridden withDeviceManufacturer.
			/// </summary>
			static IntPtr n_WithDeviceManufacturer_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceManufacturer)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the borrowed String argument into .NET.
				string deviceManufacturer = JNIEnv.GetString (native_deviceManufacturer, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithDeviceManufacturer (deviceManufacturer));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withDeviceModelIdentifier' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withDeviceModelIdentifier", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithDeviceModelIdentifier_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithDeviceModelIdentifier (string deviceModelIdentifier)
			{
				// Key for withDeviceModelIdentifier(String).
				const string __id = "withDeviceModelIdentifier.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Allocates the Java String argument, freed in finally.
				IntPtr native_deviceModelIdentifier = JNIEnv.NewString (deviceModelIdentifier);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Puts the String handle into the argument buffer.
					__args [0] = new JniArgumentValue (native_deviceModelIdentifier);
					// Calls withDeviceModelIdentifier.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the argument reference.
					JNIEnv.DeleteLocalRef (native_deviceModelIdentifier);
				}
			}

			/// <summary>
			/// Delegate cache for the WithDeviceModelIdentifier callback.
			/// </summary>
			static Delegate cb_withDeviceModelIdentifier_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the WithDeviceModelIdentifier delegate.
			/// </summary>
			static Delegate GetWithDeviceModelIdentifier_Ljava_lang_String_Handler ()
			{
				if (cb_withDeviceModelIdentifier_Ljava_lang_String_ == null)
					cb_withDeviceModelIdentifier_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDeviceModelIdentifier_Ljava_lang_String_);
				return cb_withDeviceModelIdentifier_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withDeviceModelIdentifier.
			/// </summary>
			static IntPtr n_WithDeviceModelIdentifier_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceModelIdentifier)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the borrowed Java String without releasing it.
				string deviceModelIdentifier = JNIEnv.GetString (native_deviceModelIdentifier, JniHandleOwnership.DoNotTransfer);
				// Hands the managed Builder back to Java as a local handle.
				return JNIEnv.ToLocalJniHandle (__this.WithDeviceModelIdentifier (deviceModelIdentifier));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withDeviceRooted' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withDeviceRooted", "(Z)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithDeviceRooted_ZHandler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithDeviceRooted (bool deviceIsRooted)
			{
				// Key for withDeviceRooted. Z marks a primitive boolean parameter, so the argument
				// can never be null.
				const string __id = "withDeviceRooted.(Z)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// The argument is a plain value, so no JNI reference is created and no try/finally
				// cleanup is needed.
				var __args = stackalloc JniArgumentValue [1];
				// Stores the bool directly in the argument slot.
				__args [0] = new JniArgumentValue (deviceIsRooted);
				// Calls withDeviceRooted with the boolean value.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the Builder returned by Java.
				return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for the WithDeviceRooted callback. Its delegate type takes a bool
			/// where the String variants take an IntPtr.
			/// </summary>
			static Delegate cb_withDeviceRooted_Z;
	#pragma warning disable 0169
			/// <summary>
			/// Creates the WithDeviceRooted delegate on first request.
			/// </summary>
			static Delegate GetWithDeviceRooted_ZHandler ()
			{
				if (cb_withDeviceRooted_Z == null)
					cb_withDeviceRooted_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithDeviceRooted_Z);
				return cb_withDeviceRooted_Z;
			}

			/// <summary>
			/// Java entry for an overridden withDeviceRooted. The boolean arrives by value and
			/// needs no conversion.
			/// </summary>
			static IntPtr n_WithDeviceRooted_Z (IntPtr jnienv, IntPtr native__this, bool deviceIsRooted)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the managed Builder to Java as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithDeviceRooted (deviceIsRooted));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withInstanceId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withInstanceId", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithInstanceId_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithInstanceId (string instanceId)
			{
				// Key for withInstanceId(String).
				const string __id = "withInstanceId.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Creates the Java String argument. Null becomes a Java null.
				IntPtr native_instanceId = JNIEnv.NewString (instanceId);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Sets the single JNI argument.
					__args [0] = new JniArgumentValue (native_instanceId);
					// Calls withInstanceId on the Java Builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the argument's local reference.
					JNIEnv.DeleteLocalRef (native_instanceId);
				}
			}

			/// <summary>
			/// Delegate cache for the WithInstanceId callback.
			/// </summary>
			static Delegate cb_withInstanceId_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Returns the WithInstanceId delegate, creating it once.
			/// </summary>
			static Delegate GetWithInstanceId_Ljava_lang_String_Handler ()
			{
				if (cb_withInstanceId_Ljava_lang_String_ == null)
					cb_withInstanceId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithInstanceId_Ljava_lang_String_);
				return cb_withInstanceId_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withInstanceId.
			/// </summary>
			static IntPtr n_WithInstanceId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_instanceId)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the borrowed argument into .NET.
				string instanceId = JNIEnv.GetString (native_instanceId, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result as a local JNI handle.
				return JNIEnv.ToLocalJniHandle (__this.WithInstanceId (instanceId));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withOsName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withOsName", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithOsName_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithOsName (string osName)
			{
				// Key for withOsName(String).
				const string __id = "withOsName.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Allocates the Java String for the argument.
				IntPtr native_osName = JNIEnv.NewString (osName);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Places the handle in the argument buffer.
					__args [0] = new JniArgumentValue (native_osName);
					// Calls withOsName on the Java side.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Takes over and wraps the returned Builder reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the argument reference on every exit path.
					JNIEnv.DeleteLocalRef (native_osName);
				}
			}

			/// <summary>
			/// Delegate cache for the WithOsName callback.
			/// </summary>
			static Delegate cb_withOsName_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Lazily builds the WithOsName callback delegate.
			/// </summary>
			static Delegate GetWithOsName_Ljava_lang_String_Handler ()
			{
				if (cb_withOsName_Ljava_lang_String_ == null)
					cb_withOsName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithOsName_Ljava_lang_String_);
				return cb_withOsName_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge for Java calls to an overridden withOsName.
			/// </summary>
			static IntPtr n_WithOsName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_osName)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the borrowed String argument.
				string osName = JNIEnv.GetString (native_osName, JniHandleOwnership.DoNotTransfer);
				// Returns the managed Builder as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithOsName (osName));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withOsVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withOsVersion", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithOsVersion_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithOsVersion (string osVersion)
			{
				// Key for withOsVersion(String).
				const string __id = "withOsVersion.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Creates the Java String argument, released in finally.
				IntPtr native_osVersion = JNIEnv.NewString (osVersion);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Stores the String handle as the argument.
					__args [0] = new JniArgumentValue (native_osVersion);
					// Invokes withOsVersion.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the Builder Java returns.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the argument reference.
					JNIEnv.DeleteLocalRef (native_osVersion);
				}
			}

			/// <summary>
			/// Delegate cache for the WithOsVersion callback.
			/// </summary>
			static Delegate cb_withOsVersion_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Returns the WithOsVersion delegate, creating it on first use.
			/// </summary>
			static Delegate GetWithOsVersion_Ljava_lang_String_Handler ()
			{
				if (cb_withOsVersion_Ljava_lang_String_ == null)
					cb_withOsVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithOsVersion_Ljava_lang_String_);
				return cb_withOsVersion_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withOsVersion.
			/// </summary>
			static IntPtr n_WithOsVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_osVersion)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the borrowed String into .NET.
				string osVersion = JNIEnv.GetString (native_osVersion, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result to Java as a local handle.
				return JNIEnv.ToLocalJniHandle (__this.WithOsVersion (osVersion));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withSchemaVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withSchemaVersion", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithSchemaVersion_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithSchemaVersion (string schemaVersion)
			{
				// Key for withSchemaVersion(String).
				const string __id = "withSchemaVersion.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Allocates the Java String argument. Null input gives a zero handle.
				IntPtr native_schemaVersion = JNIEnv.NewString (schemaVersion);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Puts the handle in the single argument slot.
					__args [0] = new JniArgumentValue (native_schemaVersion);
					// Calls withSchemaVersion on the Java Builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the argument's local reference.
					JNIEnv.DeleteLocalRef (native_schemaVersion);
				}
			}

			/// <summary>
			/// Delegate cache for the WithSchemaVersion callback.
			/// </summary>
			static Delegate cb_withSchemaVersion_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Creates the WithSchemaVersion delegate once and reuses it.
			/// </summary>
			static Delegate GetWithSchemaVersion_Ljava_lang_String_Handler ()
			{
				if (cb_withSchemaVersion_Ljava_lang_String_ == null)
					cb_withSchemaVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSchemaVersion_Ljava_lang_String_);
				return cb_withSchemaVersion_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withSchemaVersion.
			/// </summary>
			static IntPtr n_WithSchemaVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_schemaVersion)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Reads the borrowed Java String argument.
				string schemaVersion = JNIEnv.GetString (native_schemaVersion, JniHandleOwnership.DoNotTransfer);
				// Returns the managed Builder as a new local handle.
				return JNIEnv.ToLocalJniHandle (__this.WithSchemaVersion (schemaVersion));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withSessionId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withSessionId", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithSessionId_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithSessionId (string sessionId)
			{
				// Key for withSessionId(String).
				const string __id = "withSessionId.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Creates the Java String argument, freed in the finally block.
				IntPtr native_sessionId = JNIEnv.NewString (sessionId);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Stores the String handle as the argument.
					__args [0] = new JniArgumentValue (native_sessionId);
					// Calls withSessionId on the Java side.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned Builder reference.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the argument reference.
					JNIEnv.DeleteLocalRef (native_sessionId);
				}
			}

			/// <summary>
			/// Delegate cache for the WithSessionId callback.
			/// </summary>
			static Delegate cb_withSessionId_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the WithSessionId callback delegate.
			/// </summary>
			static Delegate GetWithSessionId_Ljava_lang_String_Handler ()
			{
				if (cb_withSessionId_Ljava_lang_String_ == null)
					cb_withSessionId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSessionId_Ljava_lang_String_);
				return cb_withSessionId_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge for Java calls to an overridden withSessionId.
			/// </summary>
			static IntPtr n_WithSessionId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sessionId)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the borrowed argument into .NET.
				string sessionId = JNIEnv.GetString (native_sessionId, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result to Java as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithSessionId (sessionId));
			}
	#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventMetrics.Builder']/method[@name='withWindowOrientation' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withWindowOrientation", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;", "GetWithWindowOrientation_Ljava_lang_String_Handler")]
			public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder WithWindowOrientation (string windowOrientation)
			{
				// Key for withWindowOrientation(String), the last of the builder's setters.
				const string __id = "withWindowOrientation.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventMetrics$Builder;";
				// Allocates the Java String argument. Null becomes a Java null.
				IntPtr native_windowOrientation = JNIEnv.NewString (windowOrientation);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// Sets the single JNI argument.
					__args [0] = new JniArgumentValue (native_windowOrientation);
					// Invokes withWindowOrientation on the Java Builder.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the Builder returned by Java, reusing an existing peer when one is
					// registered.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the argument's local reference on both normal and exceptional exit.
					JNIEnv.DeleteLocalRef (native_windowOrientation);
				}
			}

			/// <summary>
			/// Delegate cache for the WithWindowOrientation callback.
			/// </summary>
			static Delegate cb_withWindowOrientation_Ljava_lang_String_;
	#pragma warning disable 0169
			/// <summary>
			/// Returns the WithWindowOrientation delegate, creating it on first request.
			/// </summary>
			static Delegate GetWithWindowOrientation_Ljava_lang_String_Handler ()
			{
				if (cb_withWindowOrientation_Ljava_lang_String_ == null)
					cb_withWindowOrientation_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithWindowOrientation_Ljava_lang_String_);
				return cb_withWindowOrientation_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry for an overridden withWindowOrientation. Both incoming references are
			/// borrowed from the caller.
			/// </summary>
			static IntPtr n_WithWindowOrientation_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_windowOrientation)
			{
				global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the borrowed Java String without taking ownership.
				string windowOrientation = JNIEnv.GetString (native_windowOrientation, JniHandleOwnership.DoNotTransfer);
				// Runs the managed method and returns its Builder to Java as a new local
				// reference, or a null handle.
				return JNIEnv.ToLocalJniHandle (__this.WithWindowOrientation (windowOrientation));
			}
	#pragma warning restore 0169
		}
	}
}
