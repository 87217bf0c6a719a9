/*
 * Binds two Java classes. ProcessAnalyzer can be created from managed code and subclassed: its
 * IsInternalProcess property calls the Java method, and a handler lets Java call back into a
 * managed override. SelfMonitoring can also be created, and its static ReportLogEvent converts two
 * managed strings to Java strings, calls the Java method, and frees both string references
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Internal.Api
{
    [Register("com/prisatix/android/internal/api/ProcessAnalyzer", DoNotGenerateAcw = true)]
    public class ProcessAnalyzer : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/internal/api/ProcessAnalyzer", typeof(ProcessAnalyzer));

        /// <summary>
        /// Cached delegate for the Java-to-managed callback of isInternalProcess, built on first
        /// request.
        /// </summary>
        static Delegate cb_isInternalProcess;

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected ProcessAnalyzer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java object for this managed one. Flow: Handle is still zero, so
        /// StartCreateInstance creates the Java object for GetType(), which for a subclass is the
        /// subclass's type, SetHandle adopts the local reference, and FinishCreateInstance
        /// completes construction.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe ProcessAnalyzer() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";

            // A nonzero handle means this object is already attached to a Java instance, so no
            // second Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        static Delegate GetIsInternalProcessHandler()
        {
            if (cb_isInternalProcess == null)
                cb_isInternalProcess = JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PP_Z(n_IsInternalProcess));
            return cb_isInternalProcess;
        }

        /// <summary>
        /// Called from Java through the handler: wraps the Java this without taking ownership and
        /// returns the managed property, so Java sees a managed override's value.
        /// </summary>
        static bool n_IsInternalProcess(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ProcessAnalyzer>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsInternalProcess;
        }

        /// <summary>
        /// Virtual so subclasses can override it; the Register connector names
        /// GetIsInternalProcessHandler, which supplies the native callback above.
        /// </summary>
        public virtual unsafe bool IsInternalProcess
        {
            [Register("isInternalProcess", "()Z", "GetIsInternalProcessHandler")]
            get
            {
                const string __id = "isInternalProcess.()Z";
                // Passes this so the call is made on the wrapped Java object, with the runtime
                // choosing how to dispatch for subclasses.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
            }
        }
    }

    /// <summary>
    /// Binds a Java class with a public no-argument constructor and one static method.
    /// </summary>
    [Register("com/prisatix/android/internal/api/SelfMonitoring", DoNotGenerateAcw = true)]
    public class SelfMonitoring : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/internal/api/SelfMonitoring", typeof(SelfMonitoring));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected SelfMonitoring(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Same construction steps as ProcessAnalyzer: return early if a handle is already
        /// attached, otherwise create and attach a new Java object.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe SelfMonitoring() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";

            if (Handle != IntPtr.Zero)
                return;

            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        [Register("reportLogEvent", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        public static unsafe void ReportLogEvent(string eventName, string eventPayload)
        {
            // Both strings become Java local references before the call; the finally block deletes
            // them whether or not the Java call throws.
            IntPtr native_eventName = JNIEnv.NewString(eventName);
            IntPtr native_eventPayload = JNIEnv.NewString(eventPayload);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_eventName);
                __args[1] = new JniArgumentValue(native_eventPayload);
                // The id is written inline here rather than in a __id constant; it must still
                // match the Register descriptor of two java.lang.String arguments and a void
                // result.
                _members.StaticMethods.InvokeVoidMethod("reportLogEvent.(Ljava/lang/String;Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_eventName);
                JNIEnv.DeleteLocalRef(native_eventPayload);
            }
        }
    }
}
