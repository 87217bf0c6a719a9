/*
 * Exposes the Java enum com/welrera/albevio/StoryComponentType to managed code. Each named
 * constant is a static property that reads the matching Java static field again on every access
 * and wraps the reference it gets back. ValueOf and Values call the enum's own Java static methods
 * to find a constant by name or to fetch all of them. Managed instances come only from wrapping
 * existing Java references, because the single constructor is internal and takes a handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio {
    [Register("com/welrera/albevio/StoryComponentType", DoNotGenerateAcw=true)]
    public sealed partial class StoryComponentType : Java.Lang.Enum {

        /// <summary>
        /// Shared by every static field read, both static methods and the class-handle getters; it
        /// is set up once per type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/StoryComponentType", typeof (StoryComponentType));

        /// <summary>
        /// Every constant getter follows the same pattern: read the static field, then wrap the
        /// local reference with TransferLocalRef so the wrapper takes over that reference and frees
        /// it.
        /// </summary>
        [Register ("ButtonAction")]
        public static global::Com.Welrera.Albevio.StoryComponentType ButtonAction {
            // The field id joins the Java field name and its JNI type signature with a dot, and
            // both must match the Java class exactly, otherwise the lookup fails when the getter
            // runs rather than at build time.
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("ButtonAction.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Comment")]
        public static global::Com.Welrera.Albevio.StoryComponentType Comment {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Comment.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Countdown")]
        public static global::Com.Welrera.Albevio.StoryComponentType Countdown {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Countdown.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Emoji")]
        public static global::Com.Welrera.Albevio.StoryComponentType Emoji {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Emoji.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Image")]
        public static global::Com.Welrera.Albevio.StoryComponentType Image {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Image.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("ImageQuiz")]
        public static global::Com.Welrera.Albevio.StoryComponentType ImageQuiz {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("ImageQuiz.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("LongVideo")]
        public static global::Com.Welrera.Albevio.StoryComponentType LongVideo {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("LongVideo.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Poll")]
        public static global::Com.Welrera.Albevio.StoryComponentType Poll {
            // Each read makes a fresh JNI field access, so code that tests one value against many
            // constants in a loop can hold the constants in locals instead.
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Poll.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("ProductCard")]
        public static global::Com.Welrera.Albevio.StoryComponentType ProductCard {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("ProductCard.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("ProductCatalog")]
        public static global::Com.Welrera.Albevio.StoryComponentType ProductCatalog {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("ProductCatalog.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("ProductTag")]
        public static global::Com.Welrera.Albevio.StoryComponentType ProductTag {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("ProductTag.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("PromoCode")]
        public static global::Com.Welrera.Albevio.StoryComponentType PromoCode {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("PromoCode.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Quiz")]
        public static global::Com.Welrera.Albevio.StoryComponentType Quiz {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Quiz.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Rating")]
        public static global::Com.Welrera.Albevio.StoryComponentType Rating {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Rating.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("SwipeAction")]
        public static global::Com.Welrera.Albevio.StoryComponentType SwipeAction {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("SwipeAction.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        [Register ("Text")]
        public static global::Com.Welrera.Albevio.StoryComponentType Text {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Text.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        /// <summary>
        /// If a constant is added on the Java side, it needs a matching property here before it can
        /// be reached by name, although Values returns it either way.
        /// </summary>
        [Register ("Video")]
        public static global::Com.Welrera.Albevio.StoryComponentType Video {
            get { return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (_members.StaticFields.GetObjectValue ("Video.Lcom/welrera/albevio/StoryComponentType;").Handle, JniHandleOwnership.TransferLocalRef)!; }
        }

        /// <summary>
        /// Shadows the base class_ref so that this enum's own Java class handle is returned.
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
        /// Used whenever a Java reference is wrapped, as in the GetObject calls above; transfer
        /// decides whether the wrapper takes over that reference.
        /// </summary>
        internal StoryComponentType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification="The binding uses Class.forName() to find the class based on a Java String, so the binding's type cannot be statically known.")]
        [Register ("valueOf", "(Ljava/lang/String;)Lcom/welrera/albevio/StoryComponentType;", "")]
        public static unsafe global::Com.Welrera.Albevio.StoryComponentType ValueOf (string? p0)
        {
            // Java string holding the name, freed in the finally block even if the call throws.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/welrera/albevio/StoryComponentType;";
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // Static call with no receiver; the result comes back as a local reference that
                // GetObject takes over.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryComponentType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification="The binding uses Class.forName() to find the class based on a Java String, so the binding's type cannot be statically known.")]
        [Register ("values", "()[Lcom/welrera/albevio/StoryComponentType;", "")]
        public static unsafe global::Com.Welrera.Albevio.StoryComponentType[] Values ()
        {
            const string __id = "values.()[Lcom/welrera/albevio/StoryComponentType;";
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
            // GetArray copies each element out as a StoryComponentType wrapper and, because of
            // TransferLocalRef, releases the Java array reference.
            return (global::Com.Welrera.Albevio.StoryComponentType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Welrera.Albevio.StoryComponentType));
        }
    }
}
