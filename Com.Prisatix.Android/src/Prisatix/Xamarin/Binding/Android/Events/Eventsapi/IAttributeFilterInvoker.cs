/*
 * Lets managed code call a Java object that implements AttributeFilter through the managed
 * IAttributeFilter interface. The constructor first checks, with Validate, that the handle really
 * is an AttributeFilter. It then keeps a global reference to the object's own runtime class in
 * class_ref. KeepAttribute finds its method ID on that class once per invoker and calls it, and
 * Dispose releases the global reference. The static n_KeepAttribute callback handles the opposite
 * direction, when Java calls keepAttribute on a filter written in managed code.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Events.Eventsapi
{

    [global::Android.Runtime.Register("com/prisatix/android/agent/events/eventsapi/AttributeFilter", DoNotGenerateAcw = true)]
    internal class IAttributeFilterInvoker : global::Java.Lang.Object, IAttributeFilter
    {
        /// <summary>
        /// Table for the AttributeFilter interface type. Here it supplies java_class_ref for the
        /// instance check and ManagedPeerType.
        /// </summary>
        static readonly JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/prisatix/android/agent/events/eventsapi/AttributeFilter", typeof(IAttributeFilterInvoker));

        /// <summary>
        /// Global reference to the wrapped object's concrete Java class, one per invoker. It is set
        /// in the constructor and released in Dispose.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// The interface's Java class, used only to test incoming handles in Validate.
        /// </summary>
        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        protected override IntPtr ThresholdClass
        {
            // Reports the object's actual class rather than the interface, because the class is
            // where KeepAttribute's method ID is looked up.
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Returns the managed IAttributeFilter for a handle, reusing any existing peer. transfer
        /// controls ownership of the handle.
        /// </summary>
        public static global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.IAttributeFilter GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.IAttributeFilter>(handle, transfer)!;
        }

        static IntPtr Validate(IntPtr handle)
        {
            // Runs before the base constructor takes the handle, so a wrong object fails with
            // InvalidCastException that names its real Java class, instead of failing later inside
            // a JNI call.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException($"Unable to convert instance of type '{JNIEnv.GetClassNameFromInstance(handle)}' to type 'com.prisatix.android.agent.events.eventsapi.AttributeFilter'.");
            return handle;
        }
        protected override void Dispose(bool disposing)
        {
            // The zero check and reset make a second Dispose skip the delete, so the global
            // reference is freed once.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IAttributeFilterInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // The class comes back as a local reference. It is promoted to a global one so it
            // stays valid across calls and threads, and the local reference is freed straight
            // away.
            IntPtr local_ref = JNIEnv.GetObjectClass(((global::Java.Lang.Object)this).Handle);
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        static Delegate? cb_keepAttribute_Ljava_lang_String_;

        static Delegate GetKeepAttribute_Ljava_lang_String_Handler()
        {
            if (cb_keepAttribute_Ljava_lang_String_ == null)
                cb_keepAttribute_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_KeepAttribute_Ljava_lang_String_);
            return cb_keepAttribute_Ljava_lang_String_!;
        }

        /// <summary>
        /// Called from Java when a managed IAttributeFilter implementation is used as a Java
        /// AttributeFilter. The argument is copied into a string that may be null, and the bool
        /// result goes back to Java as it is.
        /// </summary>
        static bool n_KeepAttribute_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.IAttributeFilter __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.IAttributeFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.KeepAttribute(p0);
        }

        /// <summary>
        /// Method ID cached per invoker, because it is looked up on that instance's class_ref.
        /// </summary>
        IntPtr id_keepAttribute_Ljava_lang_String_;
        // Metadata.xml XPath interface reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/interface[@name='AttributeFilter']/method[@name='keepAttribute' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        public unsafe bool KeepAttribute(string? p0)
        {
            // The lookup happens on first use only. Later calls reuse the stored ID.
            if (id_keepAttribute_Ljava_lang_String_ == IntPtr.Zero)
                id_keepAttribute_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "keepAttribute", "(Ljava/lang/String;)Z");
            // The argument becomes a Java string local reference that lasts only for this call.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            // A virtual JNI call on the wrapped object, so the Java implementation's keepAttribute
            // runs and its boolean is returned.
            bool __rm = JNIEnv.CallBooleanMethod(((global::Java.Lang.Object)this).Handle, id_keepAttribute_Ljava_lang_String_, __args);
            // Frees the argument's local reference after the call, which keeps repeated filtering
            // from growing the local reference table.
            JNIEnv.DeleteLocalRef(native_p0);
            return __rm;
        }

    }
}
