/*
 * Exposes a Java lifecycle-action factory class to C# and lets Java call back into C# overrides of
 * its single factory method. Every JNI lookup and call goes through the shared _members table,
 * which is bound to the Java class named in the Register attribute. Calls from C# turn the
 * arguments into JNI handles, invoke the Java method virtually and wrap the returned handle as an
 * ILifecycleAction. Calls from Java arrive through a cached delegate that turns the handles back
 * into managed objects before calling the virtual C# method.
 */
using Android.Runtime;
using System;
using System.Text;
using Java.Interop;
using Com.Prisatix.Android.Agent.Measurement;
namespace Com.Prisatix.Android.Lifecycle.Action
{
    [Register("com/prisatix/android/lifecycle/action/LifecycleActionFactoryImpl", DoNotGenerateAcw = true)]
    public class LifecycleActionFactoryImpl : Java.Lang.Object, ILifecycleActionFactory
    {
        /// <summary>
        /// Pairs the JNI class name with this managed type; the class handle, the constructor and
        /// the method invocations below all resolve through this one instance.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/lifecycle/action/LifecycleActionFactoryImpl", typeof(LifecycleActionFactoryImpl));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer tells the base class whether this
        /// wrapper takes ownership of javaReference.
        /// </summary>
        protected LifecycleActionFactoryImpl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe LifecycleActionFactoryImpl() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java peer is already attached to this wrapper, so a second Java
            // object is not created for it.
            if (Handle != IntPtr.Zero)
                return;
            // Allocates the Java object for the no-argument constructor signature "()V"; SetHandle
            // must bind it to this wrapper before FinishCreateInstance runs the constructor.
            JniObjectReference __created = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__created.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /** It creates a new Activity lifecycle action under a user action. */
        [Register("createActivityLifecycleAction", "(Ljava/lang/String;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/lifecycle/action/LifecycleAction;", "GetCreateActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
        public virtual unsafe ILifecycleAction CreateActivityLifecycleAction(string lifecycleOwner, global::Com.Prisatix.Android.Useraction.IUserAction parentAction, MeasurementPoint startPoint)
        {
            // Creates a Java string holding a local JNI reference, which the finally block deletes
            // whether or not the call throws.
            IntPtr native_lifecycleOwner = JNIEnv.NewString(lifecycleOwner);
            try
            {
                // The argument order must match the JNI signature (String, UserAction,
                // MeasurementPoint); a null managed argument is passed as IntPtr.Zero, which Java
                // sees as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue[]{
                    new JniArgumentValue (native_lifecycleOwner),
                    new JniArgumentValue ((parentAction == null) ? IntPtr.Zero : ((Java.Lang.Object)parentAction).Handle),
                    new JniArgumentValue (startPoint == null  ? IntPtr.Zero : startPoint.Handle)
                };
                // Virtual dispatch means a Java subclass override of createActivityLifecycleAction
                // runs instead of the base Java method.
                JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("createActivityLifecycleAction.(Ljava/lang/String;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/lifecycle/action/LifecycleAction;", this, __args);
                // TransferLocalRef hands the returned local reference to the wrapper, so no
                // separate DeleteLocalRef is needed for the result.
                global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction __return = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                return __return;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_lifecycleOwner);
                // Keeps the managed wrappers reachable until the Java call has returned; otherwise
                // they could be collected and their handles released while Java was still using
                // them.
                GC.KeepAlive((parentAction));
                GC.KeepAlive(startPoint);
            }
        }
        #region JNI Marshalling methods
        /// <summary>
        /// Caches the marshalling delegate so it is created only once and stays referenced while
        /// native code may call it.
        /// </summary>
        static Delegate cb_createActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
        /// <summary>
        /// Entry point for calls from Java: every handle is read with DoNotTransfer because Java
        /// still owns those references. The managed virtual method is then called, so a C# override
        /// runs. Its result goes back as a new local reference.
        /// </summary>
        static IntPtr n_CreateActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_(IntPtr jnienv, IntPtr native__this, IntPtr native_lifecycleOwner, IntPtr native_parentAction, IntPtr native_startPoint)
        {
            LifecycleActionFactoryImpl __this = global::Java.Lang.Object.GetObject<LifecycleActionFactoryImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string lifecycleOwner = JNIEnv.GetString(native_lifecycleOwner, JniHandleOwnership.DoNotTransfer);
            global::Com.Prisatix.Android.Useraction.IUserAction parentAction = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction>(native_parentAction, JniHandleOwnership.DoNotTransfer);
            MeasurementPoint startPoint = global::Java.Lang.Object.GetObject<MeasurementPoint>(native_startPoint, JniHandleOwnership.DoNotTransfer);
            global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction __ret = __this.CreateActivityLifecycleAction(lifecycleOwner, parentAction, startPoint);
            return JNIEnv.ToLocalJniHandle(__ret);
        }
        private static Delegate GetCreateActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler()
        {
            // Creates the delegate on the first request; later requests return the cached
            // instance.
            if (cb_createActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
                cb_createActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_L)n_CreateActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
            return cb_createActivityLifecycleAction_Ljava_lang_String_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
        }
        #endregion
    }
}
