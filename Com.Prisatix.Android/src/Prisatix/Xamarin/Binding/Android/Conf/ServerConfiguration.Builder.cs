/*
 * Wraps the Java builder for server configurations so managed code can create one, set values
 * through chained With* calls, and finish with Build(), which returns a ServerConfiguration.
 * Builder holds no instance fields, so all configured state lives in the Java object. Each call
 * looks up a Java method by its name-plus-JNI-descriptor key in the shared _members table, fills a
 * stack argument buffer, invokes the method and wraps the returned reference. A managed subclass
 * may override a method; the static n_* callbacks then route Java's calls back to that override,
 * and the Get*Handler methods named in each RegisterAttribute hand those callbacks to the runtime
 * on first request.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Conf
{
    public partial class ServerConfiguration
    {
        [global::Android.Runtime.RegisterAttribute("com/prisatix/android/agent/conf/ServerConfiguration$Builder", DoNotGenerateAcw = true)]
        public partial class Builder : global::Java.Lang.Object
        {

            /// <summary>
            /// JNI handle of the Java class ServerConfiguration$Builder, read from _members. The
            /// new modifier hides the inherited class_ref, so code in this type gets this class
            /// instead of the base one. The handle belongs to _members, and callers must not delete
            /// it.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Gives the runtime this type's member table, so base-class helpers and the Invoke*
            /// calls below resolve methods against ServerConfiguration$Builder rather than against
            /// java.lang.Object.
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
            /// Java class used as the dispatch boundary: calls on an instance whose runtime type is
            /// a managed subclass are made non-virtually against this class.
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
            /// Managed type registered in _members, which is Builder itself. When an instance's
            /// GetType() differs from it, the instance belongs to a managed subclass, and base
            /// calls must reach the Java implementation directly instead of bouncing back into a
            /// managed override.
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
            /// Wraps a Java builder that already exists, for example one returned by InvokeBuilder
            /// or NewBuilder through GetObject. transfer decides ownership: TransferLocalRef makes
            /// this wrapper take the reference over, while DoNotTransfer leaves it with the caller
            /// and the wrapper keeps its own reference.
            /// </summary>
            protected Builder(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a new Java builder through its no-argument constructor. The base call passes
            /// IntPtr.Zero with DoNotTransfer, so the wrapper starts without a Java object and the
            /// body supplies one.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
            public unsafe Builder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A handle is already set when the runtime activates this peer for a Java object
                // that exists already, so no second Java instance is created.
                if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero) return;
                // The JNI descriptor ()V means no parameters and a void result.
                // StartCreateInstance and FinishCreateInstance use it as the key under which
                // _members caches the constructor.
                const string __id = "()V";
                try
                {
                    // StartCreateInstance chooses the Java class from the runtime type. For a
                    // plain Builder it is the bound Java class; for a managed subclass it is the
                    // Java class registered for that subclass, so Java-side virtual calls reach
                    // the subclass's overrides. A null argument pointer means no arguments.
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, ((global::Java.Lang.Object)this).GetType(), null);
                    // Adopts the returned local reference: the wrapper turns it into a reference
                    // it owns and frees the local one. The handle therefore stays usable after
                    // this JNI frame ends, and the object is registered as this peer.
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    // Completes the two-step creation started above. It must follow SetHandle,
                    // because it works on the peer (this) rather than on the raw reference.
                    _members.InstanceMethods.FinishCreateInstance(__id, this, null);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Starts a builder from an existing configuration through the Java
            /// (ServerConfiguration) constructor. oldServerConfig may be null; it is then sent as a
            /// null Java reference, and the Java constructor decides what that means.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute(".ctor", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;)V", "")]
            public unsafe Builder(global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration? oldServerConfig) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // This is the same activation guard as in the parameterless constructor: an
                // attached handle means the Java object already exists.
                if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero) return;
                // The descriptor names the parameter's Java class in the L…; form. It must match
                // the Java constructor exactly, or the lookup fails when this constructor is first
                // used.
                const string __id = "(Lcom/prisatix/android/agent/conf/ServerConfiguration;)V";
                try
                {
                    // Stack buffer with one slot per Java parameter. It lives only for this
                    // constructor call, which is enough because the JNI call reads it before
                    // returning.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // Only the raw handle is copied into the buffer, so nothing else keeps
                    // oldServerConfig's wrapper alive during the call. The GC.KeepAlive below
                    // covers that.
                    __args[0] = new JniArgumentValue(((object)oldServerConfig) == null ? IntPtr.Zero : ((global::Java.Lang.Object)oldServerConfig).Handle);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, ((global::Java.Lang.Object)this).GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // Keeps the oldServerConfig wrapper reachable until the JNI call has returned.
                    // Without it, the GC could collect the wrapper after its handle was read and
                    // release the Java reference while Java is still using it.
                    GC.KeepAlive(oldServerConfig);
                }
            }

            /// <summary>
            /// This overload works like the single-argument one with a boolean appended. The JNI
            /// descriptor (ServerConfiguration, boolean) must list the parameters in the same order
            /// as the buffer slots filled below.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute(".ctor", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;Z)V", "")]
            public unsafe Builder(global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration? oldServerConfig, bool useDefaultDynamicConfig) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero) return;
                const string __id = "(Lcom/prisatix/android/agent/conf/ServerConfiguration;Z)V";
                try
                {
                    // Slot 0 holds the configuration handle (IntPtr.Zero for null) and slot 1 the
                    // flag. For example, (config, true) sends {config.Handle, true}.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                    __args[0] = new JniArgumentValue(((object)oldServerConfig) == null ? IntPtr.Zero : ((global::Java.Lang.Object)oldServerConfig).Handle);
                    // The bool is stored as a JNI jboolean, which is the Z in the descriptor.
                    __args[1] = new JniArgumentValue(useDefaultDynamicConfig);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, ((global::Java.Lang.Object)this).GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // This is the same keep-alive as in the single-argument overload. The bool in
                    // slot 1 needs none, because it is copied by value.
                    GC.KeepAlive(oldServerConfig);
                }
            }

            /// <summary>
            /// Connector delegate for build(). It is null until GetBuildHandler first runs and is
            /// then reused. Each virtual method in this type has one static field of this kind.
            /// </summary>
            static Delegate? cb_build;
#pragma warning disable 0169
            /// <summary>
            /// The runtime obtains this through the name in Build's RegisterAttribute when a
            /// managed subclass's Java class registers its native methods.
            /// JNINativeWrapper.CreateDelegate wraps n_Build so that a managed exception thrown
            /// inside it is reported to Java instead of unwinding through native frames.
            /// </summary>
            static Delegate GetBuildHandler()
            {
                if (cb_build is null)
                    cb_build = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_Build);
                return cb_build;
            }

            /// <summary>
            /// Entry point when Java calls build() on the Java object of a managed subclass. jnienv
            /// is the current thread's JNI environment and native__this is the Java builder. The
            /// shape, two pointers in and an object reference out, is what _JniMarshal_PP_L
            /// describes.
            /// </summary>
            static IntPtr n_Build(IntPtr jnienv, IntPtr native__this)
            {
                // DoNotTransfer is used because native__this belongs to the JNI call, not to
                // managed code. GetObject finds the peer registered for that object, which is the
                // subclass instance, so the virtual call below reaches its override.
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // ToLocalJniHandle gives Java a new local reference to the result, or IntPtr.Zero
                // when the result is null. The managed wrapper keeps its own reference, and Java's
                // local one is freed when the native frame returns.
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Build());
            }
#pragma warning restore 0169

            /// <summary>
            /// Asks Java to produce the configured ServerConfiguration. The descriptor
            /// ()L…ServerConfiguration; means no arguments and an object result. Any validation or
            /// defaulting is done by the Java build().
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("build", "()Lcom/prisatix/android/agent/conf/ServerConfiguration;", "GetBuildHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration Build()
            {
                const string __id = "build.()Lcom/prisatix/android/agent/conf/ServerConfiguration;";
                try
                {
                    // For a plain Builder this is an ordinary virtual Java call. For a managed
                    // subclass the call is made non-virtually on this Java class, so a subclass
                    // override that calls base.Build() runs the Java build() instead of
                    // re-entering itself.
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // TransferLocalRef lets the wrapper adopt the returned local reference. If
                    // Java returns null, GetObject returns null; the ! only silences the nullable
                    // warning, so callers would still receive null.
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }

            /// <summary>
            /// Connector cache for withBp4Enabled(boolean). The _Z suffix is the JNI code of the
            /// boolean parameter, which keeps this name distinct from the connectors of other
            /// overloads.
            /// </summary>
            static Delegate? cb_withBp4Enabled_Z;
#pragma warning disable 0169
            static Delegate GetWithBp4Enabled_ZHandler()
            {
                if (cb_withBp4Enabled_Z is null)
                    cb_withBp4Enabled_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPZ_L)n_WithBp4Enabled_Z);
                return cb_withBp4Enabled_Z;
            }

            /// <summary>
            /// The boolean parameter arrives already converted from jboolean, as the
            /// _JniMarshal_PPZ_L delegate describes: two pointers and a boolean in, an object
            /// reference out.
            /// </summary>
            static IntPtr n_WithBp4Enabled_Z(IntPtr jnienv, IntPtr native__this, bool bp4Enabled)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithBp4Enabled(bp4Enabled));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards bp4Enabled to Java and returns the builder that Java hands back, which lets
            /// calls chain, as in builder.WithBp4Enabled(true).WithCapture(1).Build(). What the
            /// flag changes is decided in Java.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withBp4Enabled", "(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithBp4Enabled_ZHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithBp4Enabled(bool bp4Enabled)
            {
                const string __id = "withBp4Enabled.(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                // The buffer is filled before the try because a value argument needs no cleanup.
                // Only object arguments, such as the one in WithRageTapConfiguration, get a
                // GC.KeepAlive in finally.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(bp4Enabled);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    // GetObject first looks for a peer already registered for the returned Java
                    // object. If Java returns the same builder it was called on, the existing
                    // managed wrapper comes back instead of a second one.
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }

            /// <summary>
            /// Connector cache for withCapture(int). The _I suffix is the JNI code of the int
            /// parameter.
            /// </summary>
            static Delegate? cb_withCapture_I;
#pragma warning disable 0169
            static Delegate GetWithCapture_IHandler()
            {
                if (cb_withCapture_I is null)
                    cb_withCapture_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_WithCapture_I);
                return cb_withCapture_I;
            }

            /// <summary>
            /// capture is a 32-bit Java int received as a C# int, so its value passes to the
            /// managed override without conversion or range change.
            /// </summary>
            static IntPtr n_WithCapture_I(IntPtr jnienv, IntPtr native__this, int capture)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithCapture(capture));
            }
#pragma warning restore 0169

            /// <summary>
            /// Sends capture to Java as an int. No check is made on the managed side, so any value,
            /// negative ones included, reaches Java unchanged. WithCaptureOff is a separate call
            /// that takes no argument.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withCapture", "(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithCapture_IHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithCapture(int capture)
            {
                const string __id = "withCapture.(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // For example, WithCapture(1) places the jint 1 in slot 0.
                __args[0] = new JniArgumentValue(capture);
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
            /// Connector cache for the parameterless withCaptureOff(). Its marshal shape,
            /// _JniMarshal_PP_L, is the same as build's, because both take no arguments and return
            /// an object.
            /// </summary>
            static Delegate? cb_withCaptureOff;
#pragma warning disable 0169
            static Delegate GetWithCaptureOffHandler()
            {
                if (cb_withCaptureOff is null)
                    cb_withCaptureOff = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_WithCaptureOff);
                return cb_withCaptureOff;
            }

            /// <summary>
            /// Takes the same three steps as n_Build: resolve the peer, call the virtual method,
            /// and hand Java a local reference to the result.
            /// </summary>
            static IntPtr n_WithCaptureOff(IntPtr jnienv, IntPtr native__this)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithCaptureOff());
            }
#pragma warning restore 0169

            /// <summary>
            /// Takes no arguments, so no stack buffer is built and null is passed as the argument
            /// pointer. The effect on the configured state is defined entirely in Java.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withCaptureOff", "()Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithCaptureOffHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithCaptureOff()
            {
                const string __id = "withCaptureOff.()Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }

            /// <summary>
            /// The field is static, so one delegate serves every Builder subclass. It stays null
            /// until the runtime asks for the withMaxBeaconSizeKb connector.
            /// </summary>
            static Delegate? cb_withMaxBeaconSizeKb_I;
#pragma warning disable 0169
            static Delegate GetWithMaxBeaconSizeKb_IHandler()
            {
                if (cb_withMaxBeaconSizeKb_I is null)
                    cb_withMaxBeaconSizeKb_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_WithMaxBeaconSizeKb_I);
                return cb_withMaxBeaconSizeKb_I;
            }

            /// <summary>
            /// If a subclass overrides WithMaxBeaconSizeKb, Java's withMaxBeaconSizeKb(int) arrives
            /// here, and Java receives the builder that the override returns.
            /// </summary>
            static IntPtr n_WithMaxBeaconSizeKb_I(IntPtr jnienv, IntPtr native__this, int maxBeaconSizeKb)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithMaxBeaconSizeKb(maxBeaconSizeKb));
            }
#pragma warning restore 0169

            /// <summary>
            /// Passes maxBeaconSizeKb to Java as an int without any check here.
            /// ServerConfiguration.DefaultMaxBeaconSizeKbSaas holds 150 as a compile-time constant,
            /// and this method does not read it.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withMaxBeaconSizeKb", "(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithMaxBeaconSizeKb_IHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithMaxBeaconSizeKb(int maxBeaconSizeKb)
            {
                const string __id = "withMaxBeaconSizeKb.(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(maxBeaconSizeKb);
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
            /// Connector cache for withMaxCachedCrashesCount(int). Like the others, it holds a
            /// delegate over the static n_ method, not over any instance.
            /// </summary>
            static Delegate? cb_withMaxCachedCrashesCount_I;
#pragma warning disable 0169
            static Delegate GetWithMaxCachedCrashesCount_IHandler()
            {
                if (cb_withMaxCachedCrashesCount_I is null)
                    cb_withMaxCachedCrashesCount_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_WithMaxCachedCrashesCount_I);
                return cb_withMaxCachedCrashesCount_I;
            }

            /// <summary>
            /// The int passes through unchanged. __this is the subclass peer, so the virtual call
            /// below runs its override.
            /// </summary>
            static IntPtr n_WithMaxCachedCrashesCount_I(IntPtr jnienv, IntPtr native__this, int maxCachedCrashesCount)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithMaxCachedCrashesCount(maxCachedCrashesCount));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards maxCachedCrashesCount to Java unchanged. ServerConfiguration has a getter
            /// of the same name, MaxCachedCrashesCount, but the Java classes decide how the two
            /// relate.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withMaxCachedCrashesCount", "(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithMaxCachedCrashesCount_IHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithMaxCachedCrashesCount(int maxCachedCrashesCount)
            {
                const string __id = "withMaxCachedCrashesCount.(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(maxCachedCrashesCount);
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
            /// Connector cache for withMultiplicity(int), typed as _JniMarshal_PPI_L: the JNI
            /// environment, the object and an int go in, and an object reference comes out.
            /// </summary>
            static Delegate? cb_withMultiplicity_I;
#pragma warning disable 0169
            static Delegate GetWithMultiplicity_IHandler()
            {
                if (cb_withMultiplicity_I is null)
                    cb_withMultiplicity_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_WithMultiplicity_I);
                return cb_withMultiplicity_I;
            }

            static IntPtr n_WithMultiplicity_I(IntPtr jnienv, IntPtr native__this, int multiplicity)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithMultiplicity(multiplicity));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards multiplicity as a Java int. A value of 0 or below is not rejected here and
            /// is passed through as is.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withMultiplicity", "(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithMultiplicity_IHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithMultiplicity(int multiplicity)
            {
                const string __id = "withMultiplicity.(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(multiplicity);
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
            /// Connector cache for withRageTapConfiguration. The suffix encodes the parameter's
            /// Java class, which gives each object-typed method its own name.
            /// </summary>
            static Delegate? cb_withRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_;
#pragma warning disable 0169
            static Delegate GetWithRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_Handler()
            {
                if (cb_withRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_ is null)
                    cb_withRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_WithRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_);
                return cb_withRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_;
            }

            /// <summary>
            /// Unlike the value-typed callbacks, this one receives a second JNI reference,
            /// native_rageTapConfiguration, which also belongs to the JNI call.
            /// </summary>
            static IntPtr n_WithRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_(IntPtr jnienv, IntPtr native__this, IntPtr native_rageTapConfiguration)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // The argument is wrapped with DoNotTransfer for the same reason as __this. A null
                // Java argument yields null, and the existing peer is reused when the Java object
                // already has one.
                global::Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration? rageTapConfiguration = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration>(native_rageTapConfiguration, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithRageTapConfiguration(rageTapConfiguration));
            }
#pragma warning restore 0169

            /// <summary>
            /// Passes a RageTapConfiguration to Java. The parameter is declared non-nullable, but
            /// the check below still forwards a null argument as a null Java reference.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withRageTapConfiguration", "(Lcom/prisatix/android/agent/conf/RageTapConfiguration;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithRageTapConfiguration_Lcom_prisatix_android_agent_conf_RageTapConfiguration_Handler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithRageTapConfiguration(global::Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration rageTapConfiguration)
            {
                const string __id = "withRageTapConfiguration.(Lcom/prisatix/android/agent/conf/RageTapConfiguration;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The (object) cast compares the reference itself, so an overloaded == operator on
                // the wrapper type cannot affect the null test.
                __args[0] = new JniArgumentValue(((object)rageTapConfiguration) == null ? IntPtr.Zero : ((global::Java.Lang.Object)rageTapConfiguration).Handle);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                    // Keeps rageTapConfiguration reachable until Java has finished with the handle
                    // copied into slot 0.
                    GC.KeepAlive(rageTapConfiguration);
                }
            }

            static Delegate? cb_withReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_;
#pragma warning disable 0169
            static Delegate GetWithReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_Handler()
            {
                if (cb_withReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_ is null)
                    cb_withReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_WithReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_);
                return cb_withReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_;
            }

            /// <summary>
            /// Follows the same pattern as the rage-tap callback: both references are borrowed from
            /// the JNI call and wrapped without taking ownership.
            /// </summary>
            static IntPtr n_WithReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_(IntPtr jnienv, IntPtr native__this, IntPtr native_replayConfiguration)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                global::Prisatix.Xamarin.Binding.Android.Conf.ReplayConfiguration? replayConfiguration = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ReplayConfiguration>(native_replayConfiguration, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithReplayConfiguration(replayConfiguration));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards a ReplayConfiguration. Only the object's handle crosses JNI, and the
            /// GC.KeepAlive in finally keeps the wrapper alive for the duration of the call.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withReplayConfiguration", "(Lcom/prisatix/android/agent/conf/ReplayConfiguration;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithReplayConfiguration_Lcom_prisatix_android_agent_conf_ReplayConfiguration_Handler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithReplayConfiguration(global::Prisatix.Xamarin.Binding.Android.Conf.ReplayConfiguration replayConfiguration)
            {
                const string __id = "withReplayConfiguration.(Lcom/prisatix/android/agent/conf/ReplayConfiguration;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null replayConfiguration is sent as IntPtr.Zero, which Java sees as null.
                __args[0] = new JniArgumentValue(((object)replayConfiguration) == null ? IntPtr.Zero : ((global::Java.Lang.Object)replayConfiguration).Handle);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                    GC.KeepAlive(replayConfiguration);
                }
            }

            /// <summary>
            /// Connector cache for withSelfmonitoring(boolean). It has the same _JniMarshal_PPZ_L
            /// shape as withBp4Enabled and withSwitchServer.
            /// </summary>
            static Delegate? cb_withSelfmonitoring_Z;
#pragma warning disable 0169
            static Delegate GetWithSelfmonitoring_ZHandler()
            {
                if (cb_withSelfmonitoring_Z is null)
                    cb_withSelfmonitoring_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPZ_L)n_WithSelfmonitoring_Z);
                return cb_withSelfmonitoring_Z;
            }

            static IntPtr n_WithSelfmonitoring_Z(IntPtr jnienv, IntPtr native__this, bool selfmonitoring)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithSelfmonitoring(selfmonitoring));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards selfmonitoring as a Java boolean. ServerConfiguration.IsSelfmonitoring
            /// reads a value with a similar name, but that link exists only in Java, not in this
            /// wrapper.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withSelfmonitoring", "(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithSelfmonitoring_ZHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithSelfmonitoring(bool selfmonitoring)
            {
                const string __id = "withSelfmonitoring.(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(selfmonitoring);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }

            static Delegate? cb_withSendIntervalSec_I;
#pragma warning disable 0169
            static Delegate GetWithSendIntervalSec_IHandler()
            {
                if (cb_withSendIntervalSec_I is null)
                    cb_withSendIntervalSec_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_WithSendIntervalSec_I);
                return cb_withSendIntervalSec_I;
            }

            static IntPtr n_WithSendIntervalSec_I(IntPtr jnienv, IntPtr native__this, int sendIntervalSec)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithSendIntervalSec(sendIntervalSec));
            }
#pragma warning restore 0169

            /// <summary>
            /// Sends sendIntervalSec as a raw Java int with no conversion, so
            /// WithSendIntervalSec(60) passes exactly 60.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withSendIntervalSec", "(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithSendIntervalSec_IHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithSendIntervalSec(int sendIntervalSec)
            {
                const string __id = "withSendIntervalSec.(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(sendIntervalSec);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }

            static Delegate? cb_withServerId_I;
#pragma warning disable 0169
            static Delegate GetWithServerId_IHandler()
            {
                if (cb_withServerId_I is null)
                    cb_withServerId_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_WithServerId_I);
                return cb_withServerId_I;
            }

            static IntPtr n_WithServerId_I(IntPtr jnienv, IntPtr native__this, int serverId)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithServerId(serverId));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards serverId as an int. This wrapper has no uniqueness or range check.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withServerId", "(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithServerId_IHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithServerId(int serverId)
            {
                const string __id = "withServerId.(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(serverId);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                }
            }

            static Delegate? cb_withSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_;
#pragma warning disable 0169
            static Delegate GetWithSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_Handler()
            {
                if (cb_withSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_ is null)
                    cb_withSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_WithSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_);
                return cb_withSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_;
            }

            /// <summary>
            /// Wraps native_sessionSplitConfiguration with DoNotTransfer. The managed override
            /// receives null if Java passed null.
            /// </summary>
            static IntPtr n_WithSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_(IntPtr jnienv, IntPtr native__this, IntPtr native_sessionSplitConfiguration)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration? sessionSplitConfiguration = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration>(native_sessionSplitConfiguration, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithSessionSplitConfiguration(sessionSplitConfiguration));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards a SessionSplitConfiguration handle to Java, or a null reference when the
            /// argument is null.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withSessionSplitConfiguration", "(Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithSessionSplitConfiguration_Lcom_prisatix_android_agent_conf_SessionSplitConfiguration_Handler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithSessionSplitConfiguration(global::Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration sessionSplitConfiguration)
            {
                const string __id = "withSessionSplitConfiguration.(Lcom/prisatix/android/agent/conf/SessionSplitConfiguration;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(((object)sessionSplitConfiguration) == null ? IntPtr.Zero : ((global::Java.Lang.Object)sessionSplitConfiguration).Handle);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                    GC.KeepAlive(sessionSplitConfiguration);
                }
            }

            /// <summary>
            /// Connector cache for withStatus. The suffix spells out the nested Java type
            /// ServerConfiguration$Status, with _ in place of / and $.
            /// </summary>
            static Delegate? cb_withStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_;
#pragma warning disable 0169
            static Delegate GetWithStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_Handler()
            {
                if (cb_withStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_ is null)
                    cb_withStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_WithStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_);
                return cb_withStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_;
            }

            static IntPtr n_WithStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_(IntPtr jnienv, IntPtr native__this, IntPtr native_status)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // The Java enum argument is wrapped without taking ownership, and a null from Java
                // reaches the override as null.
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status? status = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status>(native_status, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithStatus(status));
            }
#pragma warning restore 0169

            /// <summary>
            /// Unlike the other object-typed setters, this parameter is declared nullable; either
            /// way, a null status is sent to Java as a null reference. The Status type binds the
            /// constants Ok and Error as properties.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withStatus", "(Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithStatus_Lcom_prisatix_android_agent_conf_ServerConfiguration_Status_Handler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithStatus(global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status? status)
            {
                const string __id = "withStatus.(Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(((object)status) == null ? IntPtr.Zero : ((global::Java.Lang.Object)status).Handle);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                    GC.KeepAlive(status);
                }
            }

            static Delegate? cb_withSwitchServer_Z;
#pragma warning disable 0169
            static Delegate GetWithSwitchServer_ZHandler()
            {
                if (cb_withSwitchServer_Z is null)
                    cb_withSwitchServer_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPZ_L)n_WithSwitchServer_Z);
                return cb_withSwitchServer_Z;
            }

            static IntPtr n_WithSwitchServer_Z(IntPtr jnienv, IntPtr native__this, bool switchServer)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithSwitchServer(switchServer));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards switchServer as a Java boolean. The getter
            /// ServerConfiguration.IsSwitchServer is a separate Java call, and nothing here links
            /// the two.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withSwitchServer", "(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithSwitchServer_ZHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithSwitchServer(bool switchServer)
            {
                const string __id = "withSwitchServer.(Z)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(switchServer);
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
            /// Connector cache for withTimestamp(long). The _J suffix is the JNI code of a Java
            /// long.
            /// </summary>
            static Delegate? cb_withTimestamp_J;
#pragma warning disable 0169
            static Delegate GetWithTimestamp_JHandler()
            {
                if (cb_withTimestamp_J is null)
                    cb_withTimestamp_J = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPJ_L)n_WithTimestamp_J);
                return cb_withTimestamp_J;
            }

            /// <summary>
            /// timestamp is a 64-bit Java long and matches C# long bit for bit.
            /// </summary>
            static IntPtr n_WithTimestamp_J(IntPtr jnienv, IntPtr native__this, long timestamp)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithTimestamp(timestamp));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards timestamp as a Java long without conversion; its unit is whatever Java
            /// expects. The getter ServerConfiguration.Timestamp also returns a long.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withTimestamp", "(J)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithTimestamp_JHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithTimestamp(long timestamp)
            {
                const string __id = "withTimestamp.(J)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(timestamp);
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
            /// Connector cache for withTrafficControlPercentage(int). The runtime asks for it only
            /// through the name given in the RegisterAttribute below.
            /// </summary>
            static Delegate? cb_withTrafficControlPercentage_I;
#pragma warning disable 0169
            static Delegate GetWithTrafficControlPercentage_IHandler()
            {
                if (cb_withTrafficControlPercentage_I is null)
                    cb_withTrafficControlPercentage_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_WithTrafficControlPercentage_I);
                return cb_withTrafficControlPercentage_I;
            }

            static IntPtr n_WithTrafficControlPercentage_I(IntPtr jnienv, IntPtr native__this, int trafficControlPercentage)
            {
                global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithTrafficControlPercentage(trafficControlPercentage));
            }
#pragma warning restore 0169

            /// <summary>
            /// Forwards trafficControlPercentage unchanged. Nothing here clamps the value, so
            /// WithTrafficControlPercentage(150) sends 150, and any rejection is up to Java.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("withTrafficControlPercentage", "(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;", "GetWithTrafficControlPercentage_IHandler")]
            public virtual unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder WithTrafficControlPercentage(int trafficControlPercentage)
            {
                const string __id = "withTrafficControlPercentage.(I)Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(trafficControlPercentage);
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
            /// Per-type member table that binds the Java class name to Builder. It caches
            /// constructor and method IDs under the name.descriptor keys used above and supplies
            /// the class handle for class_ref and ThresholdClass. It is the only static field here
            /// with an initializer.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/prisatix/android/agent/conf/ServerConfiguration$Builder", typeof(global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Builder));
        }
    }
}
