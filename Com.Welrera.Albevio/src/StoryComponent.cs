/*
 * Wraps a Java object of class com/welrera/albevio/StoryComponent so managed code can create one
 * from an id string and a StoryComponentType, and read both values back. Every member goes through
 * the static _members table, which resolves the Java class and looks up methods by JNI name and
 * signature. A constructor either adopts a Java reference that already exists or builds a new Java
 * instance. Id is read through a virtual call that Java can route back to a managed override via
 * n_GetId, while Type always calls the Java implementation directly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio {
    [Register("com/welrera/albevio/StoryComponent", DoNotGenerateAcw=true)]
    public partial class StoryComponent : Java.Lang.Object {

        /// <summary>
        /// Raw JNI handle of the Java class, taken from the shared member table rather than looked
        /// up separately.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification="The binding has 'DynamicallyAccessedMembers' set on constructors, but the registration method arguments are missing 'DynamicallyAccessedMembers' annotations.")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification="The binding has 'DynamicallyAccessedMembers' set on constructors, but the registration method arguments are missing 'DynamicallyAccessedMembers' annotations.")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification="The binding has 'DynamicallyAccessedMembers' set on constructors, but the registration method arguments are missing 'DynamicallyAccessedMembers' annotations.")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java reference that already exists; transfer says whether this wrapper takes
        /// over the reference it is given.
        /// </summary>
        protected StoryComponent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Set up once per type from the JNI class name and the managed type; the three getters
        /// above depend on it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/StoryComponent", typeof (StoryComponent));

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification="The binding has 'DynamicallyAccessedMembers' set on constructors, but the registration method arguments are missing 'DynamicallyAccessedMembers' annotations.")]
        [Register (".ctor", "(Ljava/lang/String;Lcom/welrera/albevio/StoryComponentType;)V", "")]
        public unsafe StoryComponent (string? id, global::Com.Welrera.Albevio.StoryComponentType? StoryComponentType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the Java side already created this object and is activating
            // its managed peer, so a second Java instance must not be made.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            // Local reference to the Java copy of id; the finally block frees it whether or not
            // construction succeeds.
            IntPtr native_id = JNIEnv.NewString (id);
            try {
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_id);
                // A null type is passed to Java as a null reference instead of being rejected
                // here.
                __args [1] = new JniArgumentValue ((StoryComponentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) StoryComponentType).Handle);
                // Creation is split in two: Start yields the new Java reference, SetHandle
                // attaches it to this wrapper, and only then does Finish complete construction
                // with the same arguments; passing GetType() lets a managed subclass be created as
                // itself.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lcom/welrera/albevio/StoryComponentType;)V", this.GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lcom/welrera/albevio/StoryComponentType;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_id);
                // Only the raw handle of the type argument went into the argument buffer, so its
                // wrapper is kept alive until the Java call has finished.
                global::System.GC.KeepAlive (StoryComponentType);
            }
        }

        /// <summary>
        /// Delegate handed to the runtime when Java's getId is bound to managed code;
        /// GetGetIdHandler creates it on first request and reuses it afterwards.
        /// </summary>
        static Delegate? cb_getId;
#pragma warning disable 0169
        static Delegate GetGetIdHandler ()
        {
            if (cb_getId == null)
                cb_getId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetId);
            return cb_getId;
        }

        /// <summary>
        /// Called from Java: finds the managed peer for the Java this without taking ownership of
        /// the reference, reads Id so that any managed override runs, and returns the result as a
        /// new Java string.
        /// </summary>
        static IntPtr n_GetId (IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Welrera.Albevio.StoryComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Id);
        }
#pragma warning restore 0169

        public virtual unsafe string Id {
            [Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler")]
            get {
                const string __id = "getId.()Ljava/lang/String;";
                // Virtual dispatch, so a subclass override of getId is honoured; GetString takes
                // over the returned local reference and frees it.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        public unsafe global::Com.Welrera.Albevio.StoryComponentType Type {
            [Register ("getType", "()Lcom/welrera/albevio/StoryComponentType;", "")]
            get {
                const string __id = "getType.()Lcom/welrera/albevio/StoryComponentType;";
                // Nonvirtual call: always runs StoryComponent's own getType and skips any subclass
                // override; the property itself is not virtual either.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }
    }
}
