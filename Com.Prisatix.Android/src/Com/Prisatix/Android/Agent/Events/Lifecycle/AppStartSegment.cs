/*
 * Exposes a Java app-start segment class and its builder to .NET through JNI. Each property getter
 * and builder method looks up a Java method by name and signature in the per-type _members table,
 * calls it on the Java object behind this peer, and wraps the returned reference as a managed
 * object. The static n_* methods run the other way: they let Java call into a managed subclass
 * that overrides one of these virtual members, and each is reached through a lazily created,
 * cached delegate that a Register attribute names. AppStartSegment is read-only here, exposing an
 * activity name, start and end measurement points and a forwarding flag. Values are set through
 * AppStartSegment.Builder: a chain starts with new Builder(), passes through With* calls that each
 * wrap the Builder the Java method returns, and ends with Build.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']"
    [global::Android.Runtime.Register("com/prisatix/android/agent/events/lifecycle/AppStartSegment", DoNotGenerateAcw = true)]
    public class AppStartSegment : global::Prisatix.Xamarin.Binding.Android.CustomSegment
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/method[@name='getActivityName' and count(parameter)=0]"
        public virtual unsafe string? ActivityName
        {
            // The Register attribute ties this getter to the Java method getActivityName with JNI
            // signature ()Ljava/lang/String;, meaning no arguments and a String result. It also
            // names GetGetActivityNameHandler as the connector the runtime looks up when a
            // Java-visible subclass overrides the property.
            [global::Android.Runtime.Register("getActivityName", "()Ljava/lang/String;", "GetGetActivityNameHandler")]
            get
            {
                // The key is the method name, a dot, then the JNI signature. _members uses it to
                // find and cache the Java method ID, so it must match the Java method exactly or
                // the lookup fails at run time.
                const string __id = "getActivityName.()Ljava/lang/String;";
                try
                {
                    // A null argument pointer is passed because the Java method takes no
                    // parameters. _members chooses between a virtual and a non-virtual Java call
                    // from the runtime type of this, so a managed subclass override that calls
                    // base reaches the Java implementation instead of looping back into itself.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // TransferLocalRef hands the returned local reference to GetString, which
                    // copies it into a .NET string and releases it; a Java null gives a null
                    // string.
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Holds the JNI-callable delegate for n_GetActivityName once created. Being a static
        /// field, the delegate stays reachable for as long as native code may call it.
        /// </summary>
        static Delegate? cb_getActivityName;
        /// <summary>
        /// Connector named in the Register attribute, called by the runtime when it registers
        /// native methods for a Java subclass. The first call builds the delegate and later calls
        /// return the cached one.
        /// </summary>
        static Delegate GetGetActivityNameHandler()
        {
            // JNINativeWrapper.CreateDelegate wraps n_GetActivityName so that a managed exception
            // thrown inside it is turned into a Java exception rather than crossing the native
            // boundary unhandled.
            if (cb_getActivityName is null)
                cb_getActivityName = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetActivityName));
            return cb_getActivityName;
        }

        /// <summary>
        /// Entry point Java uses when it calls getActivityName on an object whose managed peer
        /// overrides ActivityName. jnienv and native__this are the raw JNI environment and object
        /// pointers.
        /// </summary>
        static nint n_GetActivityName(nint jnienv, nint native__this)
        {
            // DoNotTransfer because native__this belongs to the calling Java frame. GetObject
            // finds or creates the managed peer for it without releasing that reference.
            var __this = global::Java.Lang.Object.GetObject<AppStartSegment>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // Reading the virtual property runs the managed override. NewString then builds a Java
            // string local reference to hand back, and a null name becomes a zero handle, which
            // Java sees as null.
            return global::Android.Runtime.JNIEnv.NewString(__this.ActivityName);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/method[@name='getEndPoint' and count(parameter)=0]"
        public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? EndPoint
        {
            // Maps EndPoint to getEndPoint, which takes no arguments and returns a
            // MeasurementPoint object.
            [global::Android.Runtime.Register("getEndPoint", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetEndPointHandler")]
            get
            {
                const string __id = "getEndPoint.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // GetObject takes over the returned local reference and wraps it as a
                    // MeasurementPoint peer; a null Java result yields null.
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Cached delegate for n_GetEndPoint, filled on the first GetGetEndPointHandler call.
        /// </summary>
        static Delegate? cb_getEndPoint;
        static Delegate GetGetEndPointHandler()
        {
            if (cb_getEndPoint is null)
                cb_getEndPoint = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetEndPoint));
            return cb_getEndPoint;
        }

        /// <summary>
        /// Java-to-managed bridge for getEndPoint, following the same steps as n_GetActivityName.
        /// </summary>
        static nint n_GetEndPoint(nint jnienv, nint native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<AppStartSegment>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // ToLocalJniHandle makes a new local reference to the peer's Java object for the
            // return value; a null EndPoint returns a zero handle.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.EndPoint);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/method[@name='getForwardToGrail' and count(parameter)=0]"
        public virtual unsafe bool ForwardToGrail
        {
            // JNI signature ()Z: no arguments, Java boolean result.
            [global::Android.Runtime.Register("getForwardToGrail", "()Z", "GetGetForwardToGrailHandler")]
            get
            {
                const string __id = "getForwardToGrail.()Z";
                try
                {
                    // InvokeVirtualBooleanMethod returns the primitive directly, so unlike the
                    // object getters there is no reference to wrap or release.
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                }
                finally
                {
                }
            }
        }

        static Delegate? cb_getForwardToGrail;
        static Delegate GetGetForwardToGrailHandler()
        {
            if (cb_getForwardToGrail is null)
                cb_getForwardToGrail = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_GetForwardToGrail));
            return cb_getForwardToGrail;
        }

        /// <summary>
        /// Takes the two JNI pointers and returns bool, the shape that the delegate built in
        /// GetGetForwardToGrailHandler expects.
        /// </summary>
        static bool n_GetForwardToGrail(nint jnienv, nint native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<AppStartSegment>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // Returned as a plain bool; a primitive result needs no handle conversion.
            return __this.ForwardToGrail;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/method[@name='getStartPoint' and count(parameter)=0]"
        public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? StartPoint
        {
            // Same pattern as EndPoint, bound to getStartPoint.
            [global::Android.Runtime.Register("getStartPoint", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetStartPointHandler")]
            get
            {
                const string __id = "getStartPoint.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Wraps and takes over the returned reference; null from Java stays null.
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        static Delegate? cb_getStartPoint;
        static Delegate GetGetStartPointHandler()
        {
            if (cb_getStartPoint is null)
                cb_getStartPoint = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetStartPoint));
            return cb_getStartPoint;
        }

        /// <summary>
        /// Java-to-managed bridge for getStartPoint, returning the override's MeasurementPoint as a
        /// new local reference or zero for null.
        /// </summary>
        static nint n_GetStartPoint(nint jnienv, nint native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<AppStartSegment>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.StartPoint);
        }

        /// <summary>
        /// JNI handle of the Java AppStartSegment class, read from _members. The new modifier hides
        /// the inherited member of the same name, so this type reports its own Java class.
        /// </summary>
        internal static new nint class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Per-type JNI lookup table that binds the Java class named in the string to
        /// AppStartSegment. It caches the class reference and the method IDs found through the __id
        /// keys, and being static readonly it is shared by all instances.
        /// </summary>
        new static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/AppStartSegment", typeof (AppStartSegment));

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Returns this type's own table, so member calls resolve against AppStartSegment's
            // Java class rather than a base type's.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            // Managed type the runtime compares with GetType() to tell a plain AppStartSegment
            // from a managed subclass.
            get { return _members.ManagedPeerType; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // Java class handle paired with ThresholdType for the same virtual versus non-virtual
            // call choice.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object, such as a Build result. transfer
        /// says whether the new peer takes over javaReference.
        /// </summary>
        protected AppStartSegment(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']"
        [global::Android.Runtime.Register("com/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder", DoNotGenerateAcw=true)]
        public class Builder : global::Java.Lang.Object
        {

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/constructor[@name='AppStartSegment.Builder' and count(parameter)=0]"
            [global::Android.Runtime.Register(".ctor", "()V", "")]
            public unsafe Builder() : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A handle is already attached when the runtime creates this peer for a Java
                // builder that already exists, and then no second Java object is made.
                if (Handle != IntPtr.Zero)
                    return;

                // Key of the Java no-argument constructor, signature ()V.
                const string __id = "()V";
                try
                {
                    // StartCreateInstance obtains the Java object and FinishCreateInstance
                    // completes its construction. Passing this.GetType() lets a managed subclass
                    // be created from its own Java counterpart class rather than the plain builder
                    // class.
                    var __o = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), null);
                    // SetHandle must come before FinishCreateInstance, so this peer is registered
                    // with the handle before the Java constructor finishes and any callback from
                    // it can find this object. TransferLocalRef lets the peer take over the local
                    // reference.
                    SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, null);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='build' and count(parameter)=0]"
            [global::Android.Runtime.Register("build", "()Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment;", "GetBuildHandler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment? Build()
            {
                // build takes no arguments and returns an AppStartSegment.
                const string __id = "build.()Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // GetObject wraps the result as an AppStartSegment peer through its (IntPtr,
                    // JniHandleOwnership) constructor, or reuses a peer that already exists; null
                    // stays null.
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached delegate for n_Build, created once by GetBuildHandler.
            /// </summary>
            static Delegate? cb_build;
            static Delegate GetBuildHandler()
            {
                if (cb_build is null)
                    cb_build = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_Build));
                return cb_build;
            }

            /// <summary>
            /// Lets Java call build on a managed Builder subclass that overrides Build.
            /// </summary>
            static nint n_Build(nint jnienv, nint native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // The override's segment goes back to Java as a new local reference, or zero when
                // it returns null.
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Build());
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withActivityName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("withActivityName", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithActivityName_Ljava_lang_String_Handler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithActivityName(string? name)
            {
                // Signature (Ljava/lang/String;) followed by the Builder return type: one String
                // argument, Builder result.
                const string __id = "withActivityName.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                // The Java string is created before the try, so the finally only deletes a
                // reference that exists. A null name yields a zero handle, which Java receives as
                // null.
                IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
                try
                {
                    // A one-slot argument array on the stack, matching the single parameter; it
                    // only has to live for the duration of the call.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_name);
                    // Same virtual or non-virtual dispatch as the AppStartSegment getters, chosen
                    // from the runtime type of this builder.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    // GetObject reuses the existing managed peer when the returned reference
                    // belongs to an object that already has one, such as this builder.
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // The string reference was created in this method, so it is released here
                    // whether or not the call threw; otherwise each call would use up a local
                    // reference slot.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
                }
            }

            /// <summary>
            /// Cached delegate for n_WithActivityName_Ljava_lang_String_.
            /// </summary>
            static Delegate? cb_withActivityName_Ljava_lang_String_;
            static Delegate GetWithActivityName_Ljava_lang_String_Handler()
            {
                if (cb_withActivityName_Ljava_lang_String_ is null)
                    cb_withActivityName_Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_WithActivityName_Ljava_lang_String_));
                return cb_withActivityName_Ljava_lang_String_;
            }

            /// <summary>
            /// Java-to-managed bridge for withActivityName; native_name is the caller's String
            /// reference.
            /// </summary>
            static nint n_WithActivityName_Ljava_lang_String_(nint jnienv, nint native__this, nint native_name)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                string? __arg0;
                // DoNotTransfer leaves native_name owned by Java. GetString only copies its
                // characters into a .NET string, and a null reference gives null.
                __arg0 = global::Android.Runtime.JNIEnv.GetString(native_name, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
                // Calls the virtual WithActivityName so a managed override runs, then returns its
                // Builder as a new local reference, or zero for null.
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithActivityName(__arg0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withEndPoint' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
            [global::Android.Runtime.Register("withEndPoint", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithEndPoint(global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? endPoint)
            {
                // One MeasurementPoint argument, Builder result.
                const string __id = "withEndPoint.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null endPoint becomes a zero handle, which Java receives as null.
                    // Otherwise the peer's existing Java reference is passed, with no new
                    // reference created and none to release afterwards.
                    __args [0] = new JniArgumentValue ((endPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) endPoint).Handle);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Keeps endPoint reachable until the Java call has returned. Without it, the
                    // peer could be collected while only its raw handle is still in use, leaving
                    // Java with an invalid reference.
                    GC.KeepAlive (endPoint);
                }
            }

            /// <summary>
            /// Cached delegate for
            /// n_WithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_.
            /// </summary>
            static Delegate? cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
            static Delegate GetWithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler()
            {
                if (cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ is null)
                    cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_WithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_));
                return cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
            }

            /// <summary>
            /// Java-to-managed bridge for withEndPoint; native_endPoint is the caller's
            /// MeasurementPoint reference.
            /// </summary>
            static nint n_WithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_(nint jnienv, nint native__this, nint native_endPoint)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // The argument is wrapped as a MeasurementPoint peer without taking over the
                // reference, which Java still owns.
                var __arg0 = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint>(native_endPoint, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithEndPoint(__arg0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withEventType' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.EventType']]"
            [global::Android.Runtime.Register("withEventType", "(Lcom/prisatix/android/agent/EventType;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithEventType_Lcom_prisatix_android_agent_EventType_Handler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithEventType(global::Prisatix.Xamarin.Binding.Android.EventType? eventType)
            {
                // Takes an EventType object, passed by handle like the other object arguments.
                const string __id = "withEventType.(Lcom/prisatix/android/agent/EventType;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // Null maps to a zero handle; otherwise the existing Java reference of
                    // eventType is used.
                    __args [0] = new JniArgumentValue ((eventType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventType).Handle);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // eventType must stay reachable until Java is done with its handle, for the
                    // same reason as the KeepAlive in WithEndPoint.
                    GC.KeepAlive (eventType);
                }
            }

            static Delegate? cb_withEventType_Lcom_prisatix_android_agent_EventType_;
            static Delegate GetWithEventType_Lcom_prisatix_android_agent_EventType_Handler()
            {
                if (cb_withEventType_Lcom_prisatix_android_agent_EventType_ is null)
                    cb_withEventType_Lcom_prisatix_android_agent_EventType_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_WithEventType_Lcom_prisatix_android_agent_EventType_));
                return cb_withEventType_Lcom_prisatix_android_agent_EventType_;
            }

            /// <summary>
            /// Java-to-managed bridge for withEventType.
            /// </summary>
            static nint n_WithEventType_Lcom_prisatix_android_agent_EventType_(nint jnienv, nint native__this, nint native_eventType)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // native_eventType is wrapped as an EventType peer; DoNotTransfer because Java
                // keeps ownership of it.
                var __arg0 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.EventType>(native_eventType, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithEventType(__arg0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withForwardToGrail' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [global::Android.Runtime.Register("withForwardToGrail", "(Z)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithForwardToGrail_ZHandler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithForwardToGrail(bool forwardToGrail)
            {
                // Signature (Z) followed by the Builder return type: a single Java boolean
                // argument.
                const string __id = "withForwardToGrail.(Z)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A bool goes into the argument slot by value, so there is no reference to
                    // create, keep alive or release.
                    __args [0] = new JniArgumentValue (forwardToGrail);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            static Delegate? cb_withForwardToGrail_Z;
            static Delegate GetWithForwardToGrail_ZHandler()
            {
                if (cb_withForwardToGrail_Z is null)
                    cb_withForwardToGrail_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_L(n_WithForwardToGrail_Z));
                return cb_withForwardToGrail_Z;
            }

            /// <summary>
            /// The Java boolean arrives already converted to a C# bool and is passed straight to
            /// the virtual method.
            /// </summary>
            static nint n_WithForwardToGrail_Z(nint jnienv, nint native__this, bool forwardToGrail)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithForwardToGrail(forwardToGrail));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withParentActionId' and count(parameter)=1 and parameter[1][@type='long']]"
            [global::Android.Runtime.Register("withParentActionId", "(J)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithParentActionId_JHandler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithParentActionId(long parentActionId)
            {
                // Signature (J): J is a Java long, which has the same 64-bit range as C# long, so
                // every value passes unchanged.
                const string __id = "withParentActionId.(J)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (parentActionId);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            static Delegate? cb_withParentActionId_J;
            static Delegate GetWithParentActionId_JHandler()
            {
                if (cb_withParentActionId_J is null)
                    cb_withParentActionId_J = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_L(n_WithParentActionId_J));
                return cb_withParentActionId_J;
            }

            /// <summary>
            /// Java-to-managed bridge for withParentActionId; parentActionId arrives as a plain
            /// long with no handle involved.
            /// </summary>
            static nint n_WithParentActionId_J(nint jnienv, nint native__this, long parentActionId)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithParentActionId(parentActionId));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withServerId' and count(parameter)=1 and parameter[1][@type='int']]"
            [global::Android.Runtime.Register("withServerId", "(I)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithServerId_IHandler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithServerId(int serverId)
            {
                const string __id = "withServerId.(I)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // The int is stored by value in the single argument slot.
                    __args [0] = new JniArgumentValue (serverId);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            static Delegate? cb_withServerId_I;
            static Delegate GetWithServerId_IHandler()
            {
                if (cb_withServerId_I is null)
                    cb_withServerId_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_WithServerId_I));
                return cb_withServerId_I;
            }

            /// <summary>
            /// Java-to-managed bridge for withServerId, passing serverId through unchanged.
            /// </summary>
            static nint n_WithServerId_I(nint jnienv, nint native__this, int serverId)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithServerId(serverId));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withSession' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.data.Session']]"
            [global::Android.Runtime.Register("withSession", "(Lcom/prisatix/android/agent/data/Session;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithSession_Lcom_prisatix_android_agent_data_Session_Handler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithSession(global::Prisatix.Xamarin.Binding.Android.Data.Session? session)
            {
                // Takes a Session object by handle.
                const string __id = "withSession.(Lcom/prisatix/android/agent/data/Session;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // Null maps to a zero handle; otherwise the existing Java reference of session
                    // is passed.
                    __args [0] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Keeps session alive until after the Java call, so its handle stays valid
                    // while Java uses it.
                    GC.KeepAlive (session);
                }
            }

            static Delegate? cb_withSession_Lcom_prisatix_android_agent_data_Session_;
            static Delegate GetWithSession_Lcom_prisatix_android_agent_data_Session_Handler()
            {
                if (cb_withSession_Lcom_prisatix_android_agent_data_Session_ is null)
                    cb_withSession_Lcom_prisatix_android_agent_data_Session_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_WithSession_Lcom_prisatix_android_agent_data_Session_));
                return cb_withSession_Lcom_prisatix_android_agent_data_Session_;
            }

            /// <summary>
            /// Java-to-managed bridge for withSession.
            /// </summary>
            static nint n_WithSession_Lcom_prisatix_android_agent_data_Session_(nint jnienv, nint native__this, nint native_session)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // Wraps the caller's Session reference without taking ownership of it.
                var __arg0 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session>(native_session, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithSession(__arg0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='AppStartSegment']/class[@name='Builder']/method[@name='withStartPoint' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
            [global::Android.Runtime.Register("withStartPoint", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;", "GetWithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
            public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder? WithStartPoint(global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startPoint)
            {
                // Same steps as WithEndPoint, applied to the start measurement point.
                const string __id = "withStartPoint.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((startPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) startPoint).Handle);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Keeps startPoint reachable for the duration of the Java call.
                    GC.KeepAlive (startPoint);
                }
            }

            static Delegate? cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
            static Delegate GetWithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler()
            {
                if (cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ is null)
                    cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_WithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_));
                return cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
            }

            /// <summary>
            /// Java-to-managed bridge for withStartPoint.
            /// </summary>
            static nint n_WithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_(nint jnienv, nint native__this, nint native_startPoint)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment.Builder>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                // Wraps native_startPoint as a MeasurementPoint peer; Java keeps the reference.
                var __arg0 = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint>(native_startPoint, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.WithStartPoint(__arg0));
            }

            /// <summary>
            /// Class handle of the nested Java builder class. It differs from
            /// AppStartSegment.class_ref because the builder is a separate Java class.
            /// </summary>
            internal static new nint class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// The Builder's own lookup table. Every __id in Builder is resolved against the nested
            /// Java class, so using AppStartSegment's table here would fail to find these methods.
            /// </summary>
            new static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/AppStartSegment$Builder", typeof (Builder));

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                // Returns the Builder table, so calls made through base types resolve against the
                // builder's Java class.
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                // Managed type compared with GetType() to detect a managed Builder subclass.
                get { return _members.ManagedPeerType; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                // Java builder class handle used together with ThresholdType.
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Used by the runtime to wrap an existing Java builder, for example the result of a
            /// With* call, with transfer deciding who owns javaReference.
            /// </summary>
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        }
    }
}
