/*
 * Read-side wrapper over the Java server configuration. Every property and method forwards to the
 * Java object through JNI on each access, and no values are cached in managed fields. There is no
 * public constructor: InvokeBuilder or NewBuilder yields a Builder, and its Build() returns a
 * configuration. A managed subclass may override a getter; the static n_* callbacks let Java's
 * calls reach that override, and the Get*Handler methods named in each RegisterAttribute hand
 * those callbacks to the runtime.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Conf
{
    [global::Android.Runtime.RegisterAttribute("com/prisatix/android/agent/conf/ServerConfiguration", DoNotGenerateAcw = true)]
    public partial class ServerConfiguration : Java.Lang.Object
    {

        /// <summary>
        /// This is a C# const, so callers compile the value 150 into their own code. It is never
        /// read from Java at run time.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("DEFAULT_MAX_BEACON_SIZE_KB_SAAS")]
        public const int DefaultMaxBeaconSizeKbSaas = (int)150;

        /// <summary>
        /// JNI handle of the Java class ServerConfiguration, owned by _members. The new modifier
        /// hides the inherited class_ref for code inside this type.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Member table handed to the base class, so the Invoke* calls below resolve getters
        /// against ServerConfiguration's Java class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Requires JNI for construction.")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Together with ThresholdType, this decides dispatch. On a managed subclass, calls from
        /// this level go non-virtually to this Java class, so a base call never re-enters the
        /// subclass override.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// ThresholdType is ServerConfiguration itself, and any other runtime type counts as a
        /// managed subclass.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The only constructor, and a protected one. Managed code gets instances by wrapping
        /// references that Java returns, for example from Builder.Build(), and a managed subclass
        /// can chain to this constructor.
        /// </summary>
        protected ServerConfiguration(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Connector cache for getCapture(). It stays null until the runtime asks for it while
        /// registering a managed subclass's Java class.
        /// </summary>
        static Delegate? cb_getCapture;
#pragma warning disable 0169
        /// <summary>
        /// Lazily wraps n_GetCapture in a delegate of type _JniMarshal_PP_I, which takes two
        /// pointers and returns an int. The JNINativeWrapper delegate reports managed exceptions to
        /// Java rather than letting them cross native frames.
        /// </summary>
        static Delegate GetGetCaptureHandler()
        {
            if (cb_getCapture is null)
                cb_getCapture = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetCapture);
            return cb_getCapture;
        }

        /// <summary>
        /// Runs when Java calls getCapture() on a managed subclass's Java object. The peer is
        /// looked up without taking ownership of native__this, and its virtual Capture decides the
        /// answer.
        /// </summary>
        static int n_GetCapture(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // An int result needs no reference handling, so the value goes straight back to Java.
            int __ret = __this.Capture;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Every read makes a JNI call to getCapture(), and nothing is cached on the managed side.
        /// Store the value in a local when it is needed repeatedly.
        /// </summary>
        public virtual unsafe int Capture
        {
            // The registration is on the get accessor because the accessor, not the property, maps
            // to the Java method getCapture()I.
            [global::Android.Runtime.RegisterAttribute("getCapture", "()I", "GetGetCaptureHandler")]
            get
            {
                const string __id = "getCapture.()I";
                try
                {
                    // The call is virtual for a plain ServerConfiguration and non-virtual on this
                    // Java class for a managed subclass. As a result, base.Capture inside an
                    // override reaches Java rather than recursing.
                    return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for isBp4Enabled(). Boolean getters use the _JniMarshal_PP_Z shape.
        /// </summary>
        static Delegate? cb_isBp4Enabled;
#pragma warning disable 0169
        static Delegate GetIsBp4EnabledHandler()
        {
            if (cb_isBp4Enabled is null)
                cb_isBp4Enabled = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_Z)n_IsBp4Enabled);
            return cb_isBp4Enabled;
        }

        /// <summary>
        /// Answers Java's isBp4Enabled() from the virtual IsBp4Enabled, so a managed override takes
        /// effect on the Java side too.
        /// </summary>
        static bool n_IsBp4Enabled(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.IsBp4Enabled;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// A Java boolean getter, read through JNI on each access; the JNI jboolean comes back as a
        /// C# bool.
        /// </summary>
        public virtual unsafe bool IsBp4Enabled
        {
            [global::Android.Runtime.RegisterAttribute("isBp4Enabled", "()Z", "GetIsBp4EnabledHandler")]
            get
            {
                const string __id = "isBp4Enabled.()Z";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for isCachingCrashes(). It is used only if a managed subclass overrides
        /// IsCachingCrashes.
        /// </summary>
        static Delegate? cb_isCachingCrashes;
#pragma warning disable 0169
        static Delegate GetIsCachingCrashesHandler()
        {
            if (cb_isCachingCrashes is null)
                cb_isCachingCrashes = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_Z)n_IsCachingCrashes);
            return cb_isCachingCrashes;
        }

        static bool n_IsCachingCrashes(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.IsCachingCrashes;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Fetched from Java on each read. MaxCachedCrashesCount is a separate Java call, and
        /// nothing here links the two values.
        /// </summary>
        public virtual unsafe bool IsCachingCrashes
        {
            [global::Android.Runtime.RegisterAttribute("isCachingCrashes", "()Z", "GetIsCachingCrashesHandler")]
            get
            {
                const string __id = "isCachingCrashes.()Z";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for isCaptureOn(). It is a separate delegate from getCapture's because
        /// the two Java methods have different names and result types.
        /// </summary>
        static Delegate? cb_isCaptureOn;
#pragma warning disable 0169
        static Delegate GetIsCaptureOnHandler()
        {
            if (cb_isCaptureOn is null)
                cb_isCaptureOn = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_Z)n_IsCaptureOn);
            return cb_isCaptureOn;
        }

        /// <summary>
        /// Uses the _JniMarshal_PP_Z shape, so the bool from IsCaptureOn is converted to a jboolean
        /// on the way back to Java.
        /// </summary>
        static bool n_IsCaptureOn(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.IsCaptureOn;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Read from Java's isCaptureOn() on each access. It and Capture are independent calls
        /// here, so any relation between them exists only in Java.
        /// </summary>
        public virtual unsafe bool IsCaptureOn
        {
            [global::Android.Runtime.RegisterAttribute("isCaptureOn", "()Z", "GetIsCaptureOnHandler")]
            get
            {
                const string __id = "isCaptureOn.()Z";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for isSelfmonitoring(). It is created on the runtime's first request and
        /// then reused.
        /// </summary>
        static Delegate? cb_isSelfmonitoring;
#pragma warning disable 0169
        static Delegate GetIsSelfmonitoringHandler()
        {
            if (cb_isSelfmonitoring is null)
                cb_isSelfmonitoring = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_Z)n_IsSelfmonitoring);
            return cb_isSelfmonitoring;
        }

        static bool n_IsSelfmonitoring(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.IsSelfmonitoring;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Fetched from Java's isSelfmonitoring() on each access. The property has no setter;
        /// Builder.WithSelfmonitoring is the shown way to request another value.
        /// </summary>
        public virtual unsafe bool IsSelfmonitoring
        {
            [global::Android.Runtime.RegisterAttribute("isSelfmonitoring", "()Z", "GetIsSelfmonitoringHandler")]
            get
            {
                const string __id = "isSelfmonitoring.()Z";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for isSwitchServer(). Builder.WithSwitchServer forwards the matching
        /// flag on the builder side.
        /// </summary>
        static Delegate? cb_isSwitchServer;
#pragma warning disable 0169
        static Delegate GetIsSwitchServerHandler()
        {
            if (cb_isSwitchServer is null)
                cb_isSwitchServer = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_Z)n_IsSwitchServer);
            return cb_isSwitchServer;
        }

        static bool n_IsSwitchServer(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.IsSwitchServer;
            return __ret;
        }
#pragma warning restore 0169

        public virtual unsafe bool IsSwitchServer
        {
            [global::Android.Runtime.RegisterAttribute("isSwitchServer", "()Z", "GetIsSwitchServerHandler")]
            get
            {
                const string __id = "isSwitchServer.()Z";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for getMaxBeaconSizeKb(). It is used when a managed subclass overrides
        /// MaxBeaconSizeKb.
        /// </summary>
        static Delegate? cb_getMaxBeaconSizeKb;
#pragma warning disable 0169
        static Delegate GetGetMaxBeaconSizeKbHandler()
        {
            if (cb_getMaxBeaconSizeKb is null)
                cb_getMaxBeaconSizeKb = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetMaxBeaconSizeKb);
            return cb_getMaxBeaconSizeKb;
        }

        /// <summary>
        /// For a managed subclass, Java's getMaxBeaconSizeKb() lands here, and the int from its
        /// override goes straight back.
        /// </summary>
        static int n_GetMaxBeaconSizeKb(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.MaxBeaconSizeKb;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Returned exactly as Java reports it. This getter does not fall back to
        /// DefaultMaxBeaconSizeKbSaas, which is a separate constant.
        /// </summary>
        public virtual unsafe int MaxBeaconSizeKb
        {
            [global::Android.Runtime.RegisterAttribute("getMaxBeaconSizeKb", "()I", "GetGetMaxBeaconSizeKbHandler")]
            get
            {
                const string __id = "getMaxBeaconSizeKb.()I";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        static Delegate? cb_getMaxCachedCrashesCount;
#pragma warning disable 0169
        static Delegate GetGetMaxCachedCrashesCountHandler()
        {
            if (cb_getMaxCachedCrashesCount is null)
                cb_getMaxCachedCrashesCount = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetMaxCachedCrashesCount);
            return cb_getMaxCachedCrashesCount;
        }

        static int n_GetMaxCachedCrashesCount(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.MaxCachedCrashesCount;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// A Java int read on each access with no range check. Builder.WithMaxCachedCrashesCount is
        /// the corresponding method on the builder side.
        /// </summary>
        public virtual unsafe int MaxCachedCrashesCount
        {
            [global::Android.Runtime.RegisterAttribute("getMaxCachedCrashesCount", "()I", "GetGetMaxCachedCrashesCountHandler")]
            get
            {
                const string __id = "getMaxCachedCrashesCount.()I";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for getMultiplicity(), with the same _JniMarshal_PP_I shape as the other
        /// int getters.
        /// </summary>
        static Delegate? cb_getMultiplicity;
#pragma warning disable 0169
        static Delegate GetGetMultiplicityHandler()
        {
            if (cb_getMultiplicity is null)
                cb_getMultiplicity = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetMultiplicity);
            return cb_getMultiplicity;
        }

        static int n_GetMultiplicity(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.Multiplicity;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Each read makes one JNI call to getMultiplicity(), and the int is returned without
        /// conversion.
        /// </summary>
        public virtual unsafe int Multiplicity
        {
            [global::Android.Runtime.RegisterAttribute("getMultiplicity", "()I", "GetGetMultiplicityHandler")]
            get
            {
                const string __id = "getMultiplicity.()I";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for getRageTapConfiguration(). Object-returning getters use the
        /// _JniMarshal_PP_L shape, the same one Builder.Build uses.
        /// </summary>
        static Delegate? cb_getRageTapConfiguration;
#pragma warning disable 0169
        static Delegate GetGetRageTapConfigurationHandler()
        {
            if (cb_getRageTapConfiguration is null)
                cb_getRageTapConfiguration = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetRageTapConfiguration);
            return cb_getRageTapConfiguration;
        }

        /// <summary>
        /// ToLocalJniHandle turns the override's result into a fresh local JNI reference for Java.
        /// A null result is sent as IntPtr.Zero, and the managed wrapper keeps its own reference.
        /// </summary>
        static IntPtr n_GetRageTapConfiguration(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.RageTapConfiguration);
        }
#pragma warning restore 0169

        /// <summary>
        /// Each read calls Java and wraps the returned object, reusing a wrapper already registered
        /// for that Java object. A null from Java comes back as null despite the non-nullable type,
        /// because the ! only silences the warning.
        /// </summary>
        public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration RageTapConfiguration
        {
            [global::Android.Runtime.RegisterAttribute("getRageTapConfiguration", "()Lcom/prisatix/android/agent/conf/RageTapConfiguration;", "GetGetRageTapConfigurationHandler")]
            get
            {
                const string __id = "getRageTapConfiguration.()Lcom/prisatix/android/agent/conf/RageTapConfiguration;";
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // With TransferLocalRef, the wrapper adopts the local reference returned by
                    // the call, so no separate DeleteLocalRef is needed here.
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }
        }

        static Delegate? cb_getReplayConfiguration;
#pragma warning disable 0169
        static Delegate GetGetReplayConfigurationHandler()
        {
            if (cb_getReplayConfiguration is null)
                cb_getReplayConfiguration = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetReplayConfiguration);
            return cb_getReplayConfiguration;
        }

        /// <summary>
        /// Takes the same steps as n_GetRageTapConfiguration: borrow native__this, call the virtual
        /// property, and give Java a new local reference.
        /// </summary>
        static IntPtr n_GetReplayConfiguration(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.ReplayConfiguration);
        }
#pragma warning restore 0169

        /// <summary>
        /// Follows the same pattern as RageTapConfiguration, with one JNI call and one wrapper
        /// lookup per read.
        /// </summary>
        public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ReplayConfiguration ReplayConfiguration
        {
            [global::Android.Runtime.RegisterAttribute("getReplayConfiguration", "()Lcom/prisatix/android/agent/conf/ReplayConfiguration;", "GetGetReplayConfigurationHandler")]
            get
            {
                const string __id = "getReplayConfiguration.()Lcom/prisatix/android/agent/conf/ReplayConfiguration;";
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // A null Java result yields null here despite the non-nullable return type.
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ReplayConfiguration>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for getSendIntervalSec(). All int getters here use the _JniMarshal_PP_I
        /// shape.
        /// </summary>
        static Delegate? cb_getSendIntervalSec;
#pragma warning disable 0169
        static Delegate GetGetSendIntervalSecHandler()
        {
            if (cb_getSendIntervalSec is null)
                cb_getSendIntervalSec = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetSendIntervalSec);
            return cb_getSendIntervalSec;
        }

        static int n_GetSendIntervalSec(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.SendIntervalSec;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// A Java int read on each access, and the property has no setter.
        /// NewBuilder().WithSendIntervalSec(60).Build() is the shown way to request a configuration
        /// with a different value.
        /// </summary>
        public virtual unsafe int SendIntervalSec
        {
            [global::Android.Runtime.RegisterAttribute("getSendIntervalSec", "()I", "GetGetSendIntervalSecHandler")]
            get
            {
                const string __id = "getSendIntervalSec.()I";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for getServerId(). Like every connector field here, it is static and
        /// shared by all ServerConfiguration subclasses.
        /// </summary>
        static Delegate? cb_getServerId;
#pragma warning disable 0169
        static Delegate GetGetServerIdHandler()
        {
            if (cb_getServerId is null)
                cb_getServerId = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetServerId);
            return cb_getServerId;
        }

        static int n_GetServerId(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.ServerId;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Read from Java's getServerId() on each access. Builder.WithServerId is the corresponding
        /// method on the builder side.
        /// </summary>
        public virtual unsafe int ServerId
        {
            [global::Android.Runtime.RegisterAttribute("getServerId", "()I", "GetGetServerIdHandler")]
            get
            {
                const string __id = "getServerId.()I";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        static Delegate? cb_getSessionSplitConfiguration;
#pragma warning disable 0169
        static Delegate GetGetSessionSplitConfigurationHandler()
        {
            if (cb_getSessionSplitConfiguration is null)
                cb_getSessionSplitConfiguration = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetSessionSplitConfiguration);
            return cb_getSessionSplitConfiguration;
        }

        static IntPtr n_GetSessionSplitConfiguration(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // The override's SessionSplitConfiguration is passed to Java as a new local reference,
            // or IntPtr.Zero if it is null.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.SessionSplitConfiguration);
        }
#pragma warning restore 0169

        /// <summary>
        /// Fetched and wrapped on each read, like the other configuration objects.
        /// Builder.WithSessionSplitConfiguration is the way to supply one.
        /// </summary>
        public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration SessionSplitConfiguration
        {
            [global::Android.Runtime.RegisterAttribute("getSessionSplitConfiguration", "()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;", "GetGetSessionSplitConfigurationHandler")]
            get
            {
                const string __id = "getSessionSplitConfiguration.()Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;";
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for getTimestamp(). _JniMarshal_PP_J returns a Java long.
        /// </summary>
        static Delegate? cb_getTimestamp;
#pragma warning disable 0169
        static Delegate GetGetTimestampHandler()
        {
            if (cb_getTimestamp is null)
                cb_getTimestamp = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_J)n_GetTimestamp);
            return cb_getTimestamp;
        }

        static long n_GetTimestamp(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            long __ret = __this.Timestamp;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// A Java long, returned bit for bit as a C# long. This wrapper assigns it no unit.
        /// </summary>
        public virtual unsafe long Timestamp
        {
            [global::Android.Runtime.RegisterAttribute("getTimestamp", "()J", "GetGetTimestampHandler")]
            get
            {
                const string __id = "getTimestamp.()J";
                try
                {
                    // InvokeVirtualInt64Method returns the jlong directly, so a primitive result
                    // needs no wrapper or reference handling.
                    return _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Connector cache for getTrafficControlPercentage(). It is created only when the runtime
        /// asks for it during native-method registration.
        /// </summary>
        static Delegate? cb_getTrafficControlPercentage;
#pragma warning disable 0169
        static Delegate GetGetTrafficControlPercentageHandler()
        {
            if (cb_getTrafficControlPercentage is null)
                cb_getTrafficControlPercentage = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetTrafficControlPercentage);
            return cb_getTrafficControlPercentage;
        }

        static int n_GetTrafficControlPercentage(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            int __ret = __this.TrafficControlPercentage;
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Read from Java as an int on each access; no range check or clamping happens here.
        /// </summary>
        public virtual unsafe int TrafficControlPercentage
        {
            [global::Android.Runtime.RegisterAttribute("getTrafficControlPercentage", "()I", "GetGetTrafficControlPercentageHandler")]
            get
            {
                const string __id = "getTrafficControlPercentage.()I";
                try
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Calls the static Java builder(). Static calls have no virtual dispatch, so the
        /// RegisterAttribute names no connector (its third argument is empty) and subclasses cannot
        /// override it. A Builder obtained here is configured with With* calls and finished with
        /// Build().
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("builder", "()Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "")]
        public static unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder InvokeBuilder()
        {
            const string __id = "builder.()Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
            try
            {
                // No instance is involved, so the call goes through StaticMethods with a null
                // argument pointer.
                global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod(__id, null);
                return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Connector cache for getStatus(). It is a method connector, because GetStatus is a method
        /// rather than a property accessor.
        /// </summary>
        static Delegate? cb_getStatus;
#pragma warning disable 0169
        static Delegate GetGetStatusHandler()
        {
            if (cb_getStatus is null)
                cb_getStatus = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetStatus);
            return cb_getStatus;
        }

        /// <summary>
        /// Gives Java a new local reference to the Status that the override returns.
        /// </summary>
        static IntPtr n_GetStatus(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.GetStatus());
        }
#pragma warning restore 0169

        /// <summary>
        /// In C#, a property named Status could not coexist with the nested Status type, so the
        /// Java getter getStatus() stays a method. The result is one of the Java enum's constants
        /// wrapped as Status, or null if Java returns null.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("getStatus", "()Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;", "GetGetStatusHandler")]
        public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status GetStatus()
        {
            const string __id = "getStatus.()Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;";
            try
            {
                global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Connector cache for maxSendLength(). _JniMarshal_PP_J matches its long result.
        /// </summary>
        static Delegate? cb_maxSendLength;
#pragma warning disable 0169
        static Delegate GetMaxSendLengthHandler()
        {
            if (cb_maxSendLength is null)
                cb_maxSendLength = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_J)n_MaxSendLength);
            return cb_maxSendLength;
        }

        static long n_MaxSendLength(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            long __ret = __this.MaxSendLength();
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Calls Java's maxSendLength(). Java decides how the long is derived; nothing on the
        /// managed side computes it from MaxBeaconSizeKb.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("maxSendLength", "()J", "GetMaxSendLengthHandler")]
        public virtual unsafe long MaxSendLength()
        {
            const string __id = "maxSendLength.()J";
            try
            {
                // The result comes back as a jlong, so values beyond the int range pass through
                // intact.
                return _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, null);
            }
            finally
            {
            }
        }

        static Delegate? cb_newBuilder;
#pragma warning disable 0169
        static Delegate GetNewBuilderHandler()
        {
            if (cb_newBuilder is null)
                cb_newBuilder = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_NewBuilder);
            return cb_newBuilder;
        }

        /// <summary>
        /// A managed override of NewBuilder() answers Java's newBuilder() here, and the Builder it
        /// returns is handed to Java as a new local reference.
        /// </summary>
        static IntPtr n_NewBuilder(IntPtr jnienv, IntPtr native__this)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.NewBuilder());
        }
#pragma warning restore 0169

        /// <summary>
        /// Asks this configuration's Java object for a Builder through newBuilder(). A typical
        /// chain is config.NewBuilder().WithStatus(ServerConfiguration.Status.Ok).Build(), and Java
        /// decides what the builder starts with.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("newBuilder", "()Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetNewBuilderHandler")]
        public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder NewBuilder()
        {
            const string __id = "newBuilder.()Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
            try
            {
                global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // The Builder wrapper adopts the returned local reference, and an existing peer is
                // reused if Java returns an object that already has one.
                return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Separate connector cache for the (boolean) overload. The _Z suffix keeps its field and
        /// handler names distinct from those of the parameterless newBuilder().
        /// </summary>
        static Delegate? cb_newBuilder_Z;
#pragma warning disable 0169
        static Delegate GetNewBuilder_ZHandler()
        {
            if (cb_newBuilder_Z is null)
                cb_newBuilder_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPZ_L)n_NewBuilder_Z);
            return cb_newBuilder_Z;
        }

        /// <summary>
        /// useDefaultDynamicConfig arrives as a bool already converted from jboolean and is
        /// forwarded to the virtual overload.
        /// </summary>
        static IntPtr n_NewBuilder_Z(IntPtr jnienv, IntPtr native__this, bool useDefaultDynamicConfig)
        {
            global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.NewBuilder(useDefaultDynamicConfig));
        }
#pragma warning restore 0169

        /// <summary>
        /// Overload that passes useDefaultDynamicConfig as a Java boolean. Its descriptor (Z)
        /// differs from the parameterless one, so each overload has its own method-ID key and
        /// connector. Builder has a matching (ServerConfiguration, boolean) constructor.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("newBuilder", "(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetNewBuilder_ZHandler")]
        public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder NewBuilder(bool useDefaultDynamicConfig)
        {
            const string __id = "newBuilder.(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // Slot 0 carries the flag as a jboolean, so NewBuilder(true) sends 1.
            __args[0] = new JniArgumentValue(useDefaultDynamicConfig);
            try
            {
                global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Member table for the Java class ServerConfiguration. It caches method IDs under the
        /// name.descriptor keys above and supplies the handles behind class_ref and ThresholdClass.
        /// It is the only static field with an initializer; the cb_ fields start as null.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/prisatix/android/agent/conf/ServerConfiguration", typeof(global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration));
    }
}
