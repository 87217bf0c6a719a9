/*
 * Binds three Java types for managed code. Two are sealed wrappers around Java classes that offer
 * no callable members beyond, for one, a static INSTANCE field read on each access. The third is
 * an invoker that lets managed code call providesSourceName on any Java object implementing the
 * ToggleableDataProvider interface, and it has a native callback, n_ProvidesSourceName, that
 * forwards a Java call to a managed implementation. The invoker holds a global reference to the
 * object's concrete class for its lifetime and frees it on dispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Compose
{
    /// <summary>
    /// Wrapper with no bound members; it only maps the Java class so the runtime can wrap instances
    /// of it.
    /// </summary>
    [Register("com/prisatix/android/compose/ClassBasedActionNameGeneratorKt", DoNotGenerateAcw = true)]
    public sealed class ClassBasedActionNameGeneratorKt : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/compose/ClassBasedActionNameGeneratorKt", typeof(ClassBasedActionNameGeneratorKt));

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

        /// <summary>
        /// Used by the runtime to wrap an existing Java reference; there is no public constructor.
        /// </summary>
        internal ClassBasedActionNameGeneratorKt(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// Invoker for the ToggleableDataProvider Java interface: it wraps a Java object known only to
    /// implement that interface and calls its method through JNI.
    /// </summary>
    [Register("com/prisatix/android/compose/ToggleableDataProvider", DoNotGenerateAcw = true)]
    internal class IToggleableDataProviderInvoker : Java.Lang.Object, IToggleableDataProvider
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/compose/ToggleableDataProvider", typeof(IToggleableDataProviderInvoker));

        /// <summary>
        /// Handle of the interface class itself, used only by Validate; the per-instance class_ref
        /// below is the object's concrete class.
        /// </summary>
        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Returns the concrete class of the wrapped object rather than the interface, so the value
        /// differs per instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference to the wrapped object's runtime class, created in the constructor and
        /// released in Dispose.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Returns a managed IToggleableDataProvider for a raw handle through the runtime's object
        /// lookup, with transfer saying who owns the handle.
        /// </summary>
        public static IToggleableDataProvider GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IToggleableDataProvider>(handle, transfer);
        }

        /// <summary>
        /// Runs before the base constructor takes the handle, so a Java object that is not a
        /// ToggleableDataProvider is rejected with an InvalidCastException naming its actual class,
        /// and no wrapper is built around it.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance(handle) + "' to type 'com.prisatix.android.compose.ToggleableDataProvider'.");
            return handle;
        }

        /// <summary>
        /// Deletes the global class reference, then zeroes it so a second Dispose does not delete
        /// it twice, before the base releases the object itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IToggleableDataProviderInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference, valid only for the current native frame;
            // it is promoted to a global reference so class_ref outlives this call, and the local
            // one is then freed.
            IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        /// <summary>
        /// Lazily built delegate for the native callback; once created it is cached, so one
        /// delegate serves every call.
        /// </summary>
        static Delegate cb_providesSourceName;

        static Delegate GetProvidesSourceNameHandler()
        {
            if (cb_providesSourceName == null)
                cb_providesSourceName = JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PP_L(n_ProvidesSourceName));
            return cb_providesSourceName;
        }

        /// <summary>
        /// Native entry point: wraps the Java this pointer without taking ownership, calls the
        /// managed implementation, and returns its string as a new Java string reference.
        /// </summary>
        static IntPtr n_ProvidesSourceName(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IToggleableDataProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.ProvidesSourceName());
        }

        /// <summary>
        /// Kept per instance because the method ID is looked up on this object's concrete class;
        /// zero means not yet resolved.
        /// </summary>
        IntPtr id_providesSourceName;

        public unsafe string ProvidesSourceName()
        {
            // Resolved on first call and reused afterwards; the descriptor means no arguments and
            // a java.lang.String result.
            if (id_providesSourceName == IntPtr.Zero)
                id_providesSourceName = JNIEnv.GetMethodID(class_ref, "providesSourceName", "()Ljava/lang/String;");
            // CallObjectMethod returns a local reference; GetString converts it to a managed
            // string and, with TransferLocalRef, frees that reference.
            return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_providesSourceName), JniHandleOwnership.TransferLocalRef);
        }
    }

    [Register("com/prisatix/android/compose/SwipeableComposeCallback", DoNotGenerateAcw = true)]
    public sealed class SwipeableComposeCallback : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/compose/SwipeableComposeCallback", typeof(SwipeableComposeCallback));

        /// <summary>
        /// Reads the Java static field INSTANCE each time the property is read; nothing is cached
        /// on the managed side.
        /// </summary>
        [Register("INSTANCE")]
        public static SwipeableComposeCallback Instance
        {
            get
            {
                const string __id = "INSTANCE.Lcom/prisatix/android/compose/SwipeableComposeCallback;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                // The field value arrives as a local reference, which TransferLocalRef hands to
                // the wrapper lookup to release.
                return Java.Lang.Object.GetObject<SwipeableComposeCallback>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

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

        internal SwipeableComposeCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

}
