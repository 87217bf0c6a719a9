/*
 * Wraps the Java AlbevioView widget so managed code can drive it. Each property, public
 * constructor and method builds JNI arguments and forwards the call through the shared _members
 * table, using name.descriptor id strings. The field properties read and write Java fields
 * directly, while the paired getter and setter properties call the Java accessor methods instead.
 * Managed events sit on three Java listener slots: the first handler creates an implementor and
 * installs it through the listener property, later handlers join it, and the slot is cleared once
 * that implementor reports empty. Private helpers at the end hold the shared argument, field and
 * call patterns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio
{
    /// <summary>
    /// Managed binding for the Java AlbevioView. DoNotGenerateAcw means no Java callable wrapper is
    /// generated, because the Java class already exists. Every member here forwards to it through
    /// JNI. Each id string has the form name.descriptor and must match the Java member exactly. A
    /// mismatch shows up only at runtime, when that member is first looked up.
    /// </summary>
    [Register("com/welrera/albevio/AlbevioView", DoNotGenerateAcw = true)]
    public sealed class AlbevioView : Android.Widget.FrameLayout
    {
        /// <summary>
        /// Holds the Java class and caches the method and field ids looked up from the strings in
        /// this file. Because it is static, one table serves every instance. The first use of a
        /// given id resolves it, so a wrong name or descriptor throws at that use, not when the
        /// class loads.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/welrera/albevio/AlbevioView", typeof(AlbevioView));

        /// <summary>
        /// Weak reference to the implementor behind the eight AlbevioListener events. It is held
        /// weakly so this view does not keep the implementor alive by itself. When its target is
        /// gone, the next add creates a fresh implementor and installs it again.
        /// </summary>
        private System.WeakReference weakAlbevioListenerImplementor;
        /// <summary>
        /// Same weak holding for the single AlbevioMoments implementor.
        /// </summary>
        private System.WeakReference weakAlbevioMomentsListenerImplementor;
        /// <summary>
        /// Same weak holding for the implementor shared by the product, hydration and cart events.
        /// </summary>
        private System.WeakReference weakAlbevioProductListenerImplementor;

        /// <summary>
        /// Reads and writes the Java field directly, without going through
        /// getAlbevioMomentsListener or setAlbevioMomentsListener.
        /// </summary>
        [Register("d")]
        public IAlbevioMomentsListener MomentsListenerField
        {
            // The id splits at its first dot into field name d and its type descriptor.
            // GetObjectField returns null when the Java field holds null.
            get => GetObjectField<IAlbevioMomentsListener>("d.Lcom/welrera/albevio/AlbevioMomentsListener;");
            // Writing here does not call setAlbevioMomentsListener, and the AlbevioMoments event
            // bookkeeping does not see the change.
            set => SetObjectField("d.Lcom/welrera/albevio/AlbevioMomentsListener;", value);
        }

        /// <summary>
        /// Direct field access that bypasses the getAlbevioAdViewProvider and
        /// setAlbevioAdViewProvider methods.
        /// </summary>
        [Register("e")]
        public Com.Welrera.Albevio.AD.IAlbevioAdViewProvider AdViewProviderField
        {
            // Reads field e directly. The AlbevioAdViewProvider property below goes through the
            // Java accessor methods instead.
            get => GetObjectField<Com.Welrera.Albevio.AD.IAlbevioAdViewProvider>("e.Lcom/welrera/albevio/ad/AlbevioAdViewProvider;");
            // A null value stores a Java null, since SetObjectField turns null into a zero handle.
            set => SetObjectField("e.Lcom/welrera/albevio/ad/AlbevioAdViewProvider;", value);
        }

        /// <summary>
        /// Field f holds a kotlin.Lazy. Reading it returns the Lazy object itself, not its value,
        /// so this getter does not trigger its initializer.
        /// </summary>
        [Register("f")]
        public Kotlin.ILazy FirstLazyValue
        {
            get => GetObjectField<Kotlin.ILazy>("f.Lkotlin/Lazy;");
            set => SetObjectField("f.Lkotlin/Lazy;", value);
        }

        /// <summary>
        /// Same pattern as FirstLazyValue, on field g.
        /// </summary>
        [Register("g")]
        public Kotlin.ILazy SecondLazyValue
        {
            get => GetObjectField<Kotlin.ILazy>("g.Lkotlin/Lazy;");
            set => SetObjectField("g.Lkotlin/Lazy;", value);
        }

        /// <summary>
        /// Fields h through l follow the same pattern. Each is a distinct Java field with the
        /// kotlin/Lazy descriptor, so renaming the letter alone changes which field is touched.
        /// </summary>
        [Register("h")]
        public Kotlin.ILazy ThirdLazyValue
        {
            get => GetObjectField<Kotlin.ILazy>("h.Lkotlin/Lazy;");
            set => SetObjectField("h.Lkotlin/Lazy;", value);
        }

        [Register("i")]
        public Kotlin.ILazy FourthLazyValue
        {
            get => GetObjectField<Kotlin.ILazy>("i.Lkotlin/Lazy;");
            set => SetObjectField("i.Lkotlin/Lazy;", value);
        }

        [Register("j")]
        public Kotlin.ILazy FifthLazyValue
        {
            get => GetObjectField<Kotlin.ILazy>("j.Lkotlin/Lazy;");
            set => SetObjectField("j.Lkotlin/Lazy;", value);
        }

        [Register("k")]
        public Kotlin.ILazy SixthLazyValue
        {
            get => GetObjectField<Kotlin.ILazy>("k.Lkotlin/Lazy;");
            set => SetObjectField("k.Lkotlin/Lazy;", value);
        }

        [Register("l")]
        public Kotlin.ILazy SeventhLazyValue
        {
            get => GetObjectField<Kotlin.ILazy>("l.Lkotlin/Lazy;");
            set => SetObjectField("l.Lkotlin/Lazy;", value);
        }

        /// <summary>
        /// Field m holds an android.net.Uri. Setting null stores a Java null.
        /// </summary>
        [Register("m")]
        public Android.Net.Uri UriField
        {
            get => GetObjectField<Android.Net.Uri>("m.Landroid/net/Uri;");
            set => SetObjectField("m.Landroid/net/Uri;", value);
        }

        /// <summary>
        /// The descriptor names the concrete AlbevioListRecyclerView class, so the JNI lookup fails
        /// if the Java field is declared with any other type.
        /// </summary>
        [Register("o")]
        public Com.Welrera.Albevio.Albeviolist.AlbevioListRecyclerView ListRecyclerView
        {
            get => GetObjectField<Com.Welrera.Albevio.Albeviolist.AlbevioListRecyclerView>("o.Lcom/welrera/albevio/albeviolist/AlbevioListRecyclerView;");
            set => SetObjectField("o.Lcom/welrera/albevio/albeviolist/AlbevioListRecyclerView;", value);
        }

        /// <summary>
        /// The value is a java.lang.ref.WeakReference, not a managed one. The Activity property
        /// below reaches the same kind of value through getActivity and setActivity.
        /// </summary>
        [Register("p")]
        public Java.Lang.Ref.WeakReference ActivityReferenceField
        {
            get => GetObjectField<Java.Lang.Ref.WeakReference>("p.Ljava/lang/ref/WeakReference;");
            set => SetObjectField("p.Ljava/lang/ref/WeakReference;", value);
        }

        /// <summary>
        /// Primitive boolean field with descriptor Z. It is read and written through the value
        /// overloads, with no object handles to create or release.
        /// </summary>
        [Register("s")]
        public bool FirstFlag
        {
            get => _members.InstanceFields.GetBooleanValue("s.Z", this);
            set => _members.InstanceFields.SetValue("s.Z", this, value);
        }

        /// <summary>
        /// Same primitive boolean handling, on field t.
        /// </summary>
        [Register("t")]
        public bool SecondFlag
        {
            get => _members.InstanceFields.GetBooleanValue("t.Z", this);
            set => _members.InstanceFields.SetValue("t.Z", this, value);
        }

        /// <summary>
        /// A boxed java.lang.Integer, so unlike the primitive flags it can be null. Conversion goes
        /// through GetObjectField and SetObjectField.
        /// </summary>
        [Register("u")]
        public Java.Lang.Integer FirstIntegerValue
        {
            get => GetObjectField<Java.Lang.Integer>("u.Ljava/lang/Integer;");
            set => SetObjectField("u.Ljava/lang/Integer;", value);
        }

        /// <summary>
        /// Same boxed Integer handling, on field v.
        /// </summary>
        [Register("v")]
        public Java.Lang.Integer SecondIntegerValue
        {
            get => GetObjectField<Java.Lang.Integer>("v.Ljava/lang/Integer;");
            set => SetObjectField("v.Ljava/lang/Integer;", value);
        }

        /// <summary>
        /// Static field of type KProperty[], so reading it needs no instance. The array's local
        /// reference is handed to the JavaArray wrapper with TransferLocalRef, which takes over
        /// releasing it. No setter is exposed.
        /// </summary>
        [Register("w")]
        public static IList<Kotlin.Reflect.IKProperty> DelegatedProperties
        {
            get
            {
                return Android.Runtime.JavaArray<Kotlin.Reflect.IKProperty>.FromJniHandle(
                    _members.StaticFields.GetObjectValue("w.[Lkotlin/reflect/KProperty;").Handle,
                    JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Raw JNI handle of the Java class, taken from the shared _members table.
        /// </summary>
        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Lets the base binding reach the same id table this class uses.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// Together with ThresholdType, reports the Java class and managed type that this binding's
        /// own members belong to.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Used to wrap an existing Java object. The transfer value says whether this wrapper takes
        /// over the given reference. No Java constructor runs here.
        /// </summary>
        internal AlbevioView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The base is called with a zero handle so that FrameLayout creates no Java object; this
        /// body creates it instead.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe AlbevioView(Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already set when the Java side created this object and the managed peer
            // is being attached. Returning then avoids creating a second Java instance.
            if (Handle != IntPtr.Zero)
            {
                return;
            }
            try
            {
                // One slot, matching the single Context parameter in the descriptor. Slot order
                // must follow the descriptor order.
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // A null context becomes a zero handle, which Java receives as null.
                args[0] = ToArgument(context);
                CreateInstance("(Landroid/content/Context;)V", args);
            }
            finally
            {
                // Keeps context reachable until the JNI call returns, so its Java handle is not
                // released by finalization while only the raw handle sits in args.
                GC.KeepAlive(context);
            }
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe AlbevioView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
            {
                return;
            }
            try
            {
                // Two slots, context then attrs, in the order of the descriptor.
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = ToArgument(context);
                args[1] = ToArgument(attrs);
                CreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", args);
            }
            finally
            {
                // Both object arguments are kept alive across the call, for the same reason as in
                // the one-argument constructor.
                GC.KeepAlive(context);
                GC.KeepAlive(attrs);
            }
        }

        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe AlbevioView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
            {
                return;
            }
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = ToArgument(context);
                args[1] = ToArgument(attrs);
                // defStyleAttr is a primitive int passed by value, so unlike the two object
                // arguments it needs no KeepAlive.
                args[2] = new JniArgumentValue(defStyleAttr);
                CreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(attrs);
            }
        }

        /// <summary>
        /// Goes through getActivity and setActivity rather than field p, so any Java logic in those
        /// accessors runs.
        /// </summary>
        public Java.Lang.Ref.WeakReference Activity
        {
            [Register("getActivity", "()Ljava/lang/ref/WeakReference;", "")]
            get => InvokeObjectGetter<Java.Lang.Ref.WeakReference>("getActivity.()Ljava/lang/ref/WeakReference;");
            [Register("setActivity", "(Ljava/lang/ref/WeakReference;)V", "")]
            set => InvokeWithObject("setActivity.(Ljava/lang/ref/WeakReference;)V", value);
        }

        /// <summary>
        /// Accessor counterpart of AdViewProviderField.
        /// </summary>
        public Com.Welrera.Albevio.AD.IAlbevioAdViewProvider AlbevioAdViewProvider
        {
            [Register("getAlbevioAdViewProvider", "()Lcom/welrera/albevio/ad/AlbevioAdViewProvider;", "")]
            get => InvokeObjectGetter<Com.Welrera.Albevio.AD.IAlbevioAdViewProvider>("getAlbevioAdViewProvider.()Lcom/welrera/albevio/ad/AlbevioAdViewProvider;");
            [Register("setAlbevioAdViewProvider", "(Lcom/welrera/albevio/ad/AlbevioAdViewProvider;)V", "")]
            set => InvokeWithObject("setAlbevioAdViewProvider.(Lcom/welrera/albevio/ad/AlbevioAdViewProvider;)V", value);
        }

        /// <summary>
        /// Returns null when the Java getter returns null, since the result handle is then zero.
        /// </summary>
        public AlbevioInit AlbevioInit
        {
            [Register("getAlbevioInit", "()Lcom/welrera/albevio/AlbevioInit;", "")]
            get => InvokeObjectGetter<AlbevioInit>("getAlbevioInit.()Lcom/welrera/albevio/AlbevioInit;");
            [Register("setAlbevioInit", "(Lcom/welrera/albevio/AlbevioInit;)V", "")]
            set => InvokeWithObject("setAlbevioInit.(Lcom/welrera/albevio/AlbevioInit;)V", value);
        }

        /// <summary>
        /// Both the event helpers below and direct assignment write through this setter.
        /// </summary>
        public IAlbevioListener AlbevioListener
        {
            [Register("getAlbevioListener", "()Lcom/welrera/albevio/AlbevioListener;", "")]
            get => InvokeObjectGetter<IAlbevioListener>("getAlbevioListener.()Lcom/welrera/albevio/AlbevioListener;");
            [Register("setAlbevioListener", "(Lcom/welrera/albevio/AlbevioListener;)V", "")]
            set => InvokeWithObject("setAlbevioListener.(Lcom/welrera/albevio/AlbevioListener;)V", value);
        }

        /// <summary>
        /// AlbevioMoments installs and clears its implementor through this property.
        /// </summary>
        public IAlbevioMomentsListener AlbevioMomentsListener
        {
            [Register("getAlbevioMomentsListener", "()Lcom/welrera/albevio/AlbevioMomentsListener;", "")]
            get => InvokeObjectGetter<IAlbevioMomentsListener>("getAlbevioMomentsListener.()Lcom/welrera/albevio/AlbevioMomentsListener;");
            [Register("setAlbevioMomentsListener", "(Lcom/welrera/albevio/AlbevioMomentsListener;)V", "")]
            set => InvokeWithObject("setAlbevioMomentsListener.(Lcom/welrera/albevio/AlbevioMomentsListener;)V", value);
        }

        /// <summary>
        /// AddAlbevioProductListenerHandler and RemoveAlbevioProductListenerHandler install and
        /// clear the shared product implementor through this property.
        /// </summary>
        public IAlbevioProductListener AlbevioProductListener
        {
            [Register("getAlbevioProductListener", "()Lcom/welrera/albevio/AlbevioProductListener;", "")]
            get => InvokeObjectGetter<IAlbevioProductListener>("getAlbevioProductListener.()Lcom/welrera/albevio/AlbevioProductListener;");
            [Register("setAlbevioProductListener", "(Lcom/welrera/albevio/AlbevioProductListener;)V", "")]
            set => InvokeWithObject("setAlbevioProductListener.(Lcom/welrera/albevio/AlbevioProductListener;)V", value);
        }

        /// <summary>
        /// Nonvirtual call, so the implementation declared on the Java AlbevioView class is the one
        /// that runs.
        /// </summary>
        [Register("a", "()V", "")]
        public unsafe void InternalStepOne()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("a.()V", this, null);
        }

        /// <summary>
        /// Static Java method, so the view is passed explicitly as the first argument and no
        /// instance is bound. Either argument may be null, and each null reaches Java as null.
        /// </summary>
        [Register("a", "(Lcom/welrera/albevio/AlbevioView;Landroid/content/DialogInterface;)V", "")]
        public static unsafe void HandleDialog(AlbevioView view, Android.Content.IDialogInterface dialog)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = ToArgument(view);
                args[1] = ToArgument(dialog);
                _members.StaticMethods.InvokeVoidMethod("a.(Lcom/welrera/albevio/AlbevioView;Landroid/content/DialogInterface;)V", args);
            }
            finally
            {
                GC.KeepAlive(view);
                GC.KeepAlive(dialog);
            }
        }

        /// <summary>
        /// Delegates to InvokeStaticStoryRequest with the id of method a. It differs from
        /// HandleAlternateStoryRequest only in that method name.
        /// </summary>
        [Register("a", "(Lcom/welrera/albevio/AlbevioView;Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;)V", "")]
        public static void HandleStoryRequest(AlbevioView view, string storyGroupId, string storyId, PlayMode playMode)
        {
            InvokeStaticStoryRequest("a.(Lcom/welrera/albevio/AlbevioView;Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;)V", view, storyGroupId, storyId, playMode);
        }

        /// <summary>
        /// index is passed unchanged as a JNI int with no range check here. For example, index 5
        /// with three items reaches Java as 5.
        /// </summary>
        [Register("a", "(Lcom/welrera/albevio/AlbevioView;Ljava/util/List;Lcom/welrera/albevio/PlayMode;ILandroid/content/DialogInterface;)V", "")]
        public static unsafe void HandleStoryListDialog(AlbevioView view, IList items, PlayMode playMode, int index, Android.Content.IDialogInterface dialog)
        {
            // Creates a Java list local reference that this method owns and must delete.
            IntPtr nativeItems = Android.Runtime.JavaList.ToLocalJniHandle(items);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[5];
                args[0] = ToArgument(view);
                args[1] = new JniArgumentValue(nativeItems);
                args[2] = ToArgument(playMode);
                args[3] = new JniArgumentValue(index);
                args[4] = ToArgument(dialog);
                _members.StaticMethods.InvokeVoidMethod("a.(Lcom/welrera/albevio/AlbevioView;Ljava/util/List;Lcom/welrera/albevio/PlayMode;ILandroid/content/DialogInterface;)V", args);
            }
            finally
            {
                // Deleting the list reference in finally releases it even when the call throws.
                // The other arguments belong to their wrappers and are only kept alive.
                JNIEnv.DeleteLocalRef(nativeItems);
                GC.KeepAlive(view);
                GC.KeepAlive(items);
                GC.KeepAlive(playMode);
                GC.KeepAlive(dialog);
            }
        }

        /// <summary>
        /// Nonvirtual boolean call whose result is returned unchanged. flag maps to a JNI boolean
        /// (Z).
        /// </summary>
        [Register("a", "(Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;Z)Z", "")]
        public unsafe bool TryOpenStory(string storyGroupId, string storyId, PlayMode playMode, bool flag)
        {
            // Each string becomes a Java string local reference owned by this method and released
            // in finally.
            IntPtr nativeGroupId = JNIEnv.NewString(storyGroupId);
            IntPtr nativeStoryId = JNIEnv.NewString(storyId);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[4];
                args[0] = new JniArgumentValue(nativeGroupId);
                args[1] = new JniArgumentValue(nativeStoryId);
                args[2] = ToArgument(playMode);
                args[3] = new JniArgumentValue(flag);
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("a.(Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;Z)Z", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeGroupId);
                JNIEnv.DeleteLocalRef(nativeStoryId);
                // Only playMode needs KeepAlive here. The two strings are plain local references
                // handled directly, not wrappers.
                GC.KeepAlive(playMode);
            }
        }

        /// <summary>
        /// Same no-argument nonvirtual form as InternalStepOne, on method b.
        /// </summary>
        [Register("b", "()V", "")]
        public unsafe void InternalStepTwo()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("b.()V", this, null);
        }

        /// <summary>
        /// Same static four-argument call as HandleStoryRequest, routed to Java method b.
        /// </summary>
        [Register("b", "(Lcom/welrera/albevio/AlbevioView;Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;)V", "")]
        public static void HandleAlternateStoryRequest(AlbevioView view, string storyGroupId, string storyId, PlayMode playMode)
        {
            InvokeStaticStoryRequest("b.(Lcom/welrera/albevio/AlbevioView;Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;)V", view, storyGroupId, storyId, playMode);
        }

        /// <summary>
        /// Same no-argument nonvirtual form, on method c.
        /// </summary>
        [Register("c", "()V", "")]
        public unsafe void InternalStepThree()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("c.()V", this, null);
        }

        /// <summary>
        /// option may be null. ToArgument passes it as Java null, and how null or any given value
        /// is treated is decided on the Java side.
        /// </summary>
        [Register("closeStory", "(Ljava/lang/Integer;)V", "")]
        public void CloseStory(Java.Lang.Integer option)
        {
            InvokeWithObject("closeStory.(Ljava/lang/Integer;)V", option);
        }

        /// <summary>
        /// Plain no-argument nonvirtual call. The three dismiss methods differ only in the Java
        /// method they name.
        /// </summary>
        [Register("dismissAllExternalFragment", "()V", "")]
        public unsafe void DismissAllExternalFragment()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("dismissAllExternalFragment.()V", this, null);
        }

        [Register("dismissExternalActionView", "()V", "")]
        public unsafe void DismissExternalActionView()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("dismissExternalActionView.()V", this, null);
        }

        [Register("dismissExternalFragment", "()V", "")]
        public unsafe void DismissExternalFragment()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("dismissExternalFragment.()V", this, null);
        }

        /// <summary>
        /// The items are placed in a new Java list whose local reference is deleted after the call.
        /// The KeepAlive on products keeps the managed list reachable until then.
        /// </summary>
        [Register("hydrateProducts", "(Ljava/util/List;)V", "")]
        public unsafe void HydrateProducts(IList<Com.Welrera.Albevio.Data.Managers.Product.STRProductItem> products)
        {
            IntPtr nativeProducts = Android.Runtime.JavaList<Com.Welrera.Albevio.Data.Managers.Product.STRProductItem>.ToLocalJniHandle(products);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeProducts);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("hydrateProducts.(Ljava/util/List;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeProducts);
                GC.KeepAlive(products);
            }
        }

        /// <summary>
        /// Hidden with new rather than overriding, so a call through a FrameLayout or View variable
        /// reaches the base binding, not this method. The Java call itself dispatches virtually, so
        /// the most derived Java implementation runs.
        /// </summary>
        [Register("onDetachedFromWindow", "()V", "")]
        public new unsafe void OnDetachedFromWindow()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("onDetachedFromWindow.()V", this, null);
        }

        /// <summary>
        /// Same new-hiding and virtual dispatch as OnDetachedFromWindow. A null state reaches Java
        /// as null.
        /// </summary>
        [Register("onRestoreInstanceState", "(Landroid/os/Parcelable;)V", "")]
        public new unsafe void OnRestoreInstanceState(Android.OS.IParcelable state)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = ToArgument(state);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onRestoreInstanceState.(Landroid/os/Parcelable;)V", this, args);
            }
            finally
            {
                GC.KeepAlive(state);
            }
        }

        /// <summary>
        /// Virtual Java call. The returned local reference is taken over by the wrapper, and a null
        /// result gives null.
        /// </summary>
        [Register("onSaveInstanceState", "()Landroid/os/Parcelable;", "")]
        public new unsafe Android.OS.IParcelable OnSaveInstanceState()
        {
            return Java.Lang.Object.GetObject<Android.OS.IParcelable>(
                _members.InstanceMethods.InvokeAbstractObjectMethod("onSaveInstanceState.()Landroid/os/Parcelable;", this, null).Handle,
                JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Returns Java's boolean as is. The Java overload is chosen by the descriptor string, not
        /// by the C# parameter types.
        /// </summary>
        [Register("openStory", "(Landroid/net/Uri;)Z", "")]
        public unsafe bool OpenStory(Android.Net.Uri payload)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = ToArgument(payload);
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("openStory.(Landroid/net/Uri;)Z", this, args);
            }
            finally
            {
                GC.KeepAlive(payload);
            }
        }

        /// <summary>
        /// Group id only. Its Java string is released after the call.
        /// </summary>
        [Register("openStory", "(Ljava/lang/String;)Z", "")]
        public unsafe bool OpenStory(string storyGroupId)
        {
            IntPtr nativeGroupId = JNIEnv.NewString(storyGroupId);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeGroupId);
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("openStory.(Ljava/lang/String;)Z", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeGroupId);
            }
        }

        /// <summary>
        /// Group and story id, both converted and released like the other string overloads.
        /// </summary>
        [Register("openStory", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
        public unsafe bool OpenStory(string storyGroupId, string storyId)
        {
            IntPtr nativeGroupId = JNIEnv.NewString(storyGroupId);
            IntPtr nativeStoryId = JNIEnv.NewString(storyId);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(nativeGroupId);
                args[1] = new JniArgumentValue(nativeStoryId);
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("openStory.(Ljava/lang/String;Ljava/lang/String;)Z", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeGroupId);
                JNIEnv.DeleteLocalRef(nativeStoryId);
            }
        }

        /// <summary>
        /// Adds a PlayMode, which is kept alive across the call because it is passed only as a raw
        /// handle.
        /// </summary>
        [Register("openStory", "(Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;)Z", "")]
        public unsafe bool OpenStory(string storyGroupId, string storyId, PlayMode play)
        {
            IntPtr nativeGroupId = JNIEnv.NewString(storyGroupId);
            IntPtr nativeStoryId = JNIEnv.NewString(storyId);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(nativeGroupId);
                args[1] = new JniArgumentValue(nativeStoryId);
                args[2] = ToArgument(play);
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("openStory.(Ljava/lang/String;Ljava/lang/String;Lcom/welrera/albevio/PlayMode;)Z", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeGroupId);
                JNIEnv.DeleteLocalRef(nativeStoryId);
                GC.KeepAlive(play);
            }
        }

        /// <summary>
        /// Same one-object call pattern as CloseStory, on pauseStory.
        /// </summary>
        [Register("pauseStory", "(Ljava/lang/Integer;)V", "")]
        public void PauseStory(Java.Lang.Integer option)
        {
            InvokeWithObject("pauseStory.(Ljava/lang/Integer;)V", option);
        }

        [Register("refresh", "()V", "")]
        public unsafe void Refresh()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("refresh.()V", this, null);
        }

        /// <summary>
        /// Same pattern, on resumeStory.
        /// </summary>
        [Register("resumeStory", "(Ljava/lang/Integer;)V", "")]
        public void ResumeStory(Java.Lang.Integer option)
        {
            InvokeWithObject("resumeStory.(Ljava/lang/Integer;)V", option);
        }

        /// <summary>
        /// The description string is created as a local reference and deleted after the call.
        /// </summary>
        [Register("setAlbevioContentDescription", "(Ljava/lang/String;)V", "")]
        public unsafe void SetAlbevioContentDescription(string contentDescription)
        {
            IntPtr nativeDescription = JNIEnv.NewString(contentDescription);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeDescription);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("setAlbevioContentDescription.(Ljava/lang/String;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeDescription);
            }
        }

        /// <summary>
        /// Passes the view's handle to Java. A null view reaches Java as null.
        /// </summary>
        [Register("showExternalActionView", "(Landroid/view/View;)V", "")]
        public void ShowExternalActionView(Android.Views.View externalActionView)
        {
            InvokeWithObject("showExternalActionView.(Landroid/view/View;)V", externalActionView);
        }

        /// <summary>
        /// Takes an AndroidX fragment. Its handle is passed the same way through InvokeWithObject.
        /// </summary>
        [Register("showExternalFragment", "(Landroidx/fragment/app/Fragment;)V", "")]
        public void ShowExternalFragment(AndroidX.Fragment.App.Fragment externalFragment)
        {
            InvokeWithObject("showExternalFragment.(Landroidx/fragment/app/Fragment;)V", externalFragment);
        }

        /// <summary>
        /// The cart is passed by handle through InvokeWithObject and kept alive for the call.
        /// </summary>
        [Register("updateCart", "(Lcom/welrera/albevio/data/managers/product/STRCart;)V", "")]
        public void UpdateCart(Com.Welrera.Albevio.Data.Managers.Product.STRCart cart)
        {
            InvokeWithObject("updateCart.(Lcom/welrera/albevio/data/managers/product/STRCart;)V", cart);
        }

        /// <summary>
        /// The first handler added to any of these eight events creates one implementor and
        /// installs it as AlbevioListener. Later handlers join that same implementor. Assigning
        /// AlbevioListener directly replaces the Java listener these events depend on.
        /// </summary>
        public event EventHandler<AlbevioActionClickedEventArgs> AlbevioActionClicked
        {
            // Adding a handler here and another to AlbevioLoaded creates an implementor only on
            // the first add. Both delegates then live on that same object.
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioActionClickedHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioActionClickedHandler -= value);
        }

        public event EventHandler<AlbevioEventEventArgs> AlbevioEvent
        {
            // Joins the same implementor through AddAlbevioListenerHandler. Only the handler field
            // touched differs.
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioEventHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioEventHandler -= value);
        }

        public event EventHandler<AlbevioLoadFailedEventArgs> AlbevioLoadFailed
        {
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioLoadFailedHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioLoadFailedHandler -= value);
        }

        public event EventHandler<AlbevioLoadedEventArgs> AlbevioLoaded
        {
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioLoadedHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioLoadedHandler -= value);
        }

        public event EventHandler<AlbevioStoryDismissedEventArgs> AlbevioStoryDismissed
        {
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioStoryDismissedHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioStoryDismissedHandler -= value);
        }

        public event EventHandler<AlbevioStoryShowFailedEventArgs> AlbevioStoryShowFailed
        {
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioStoryShowFailedHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioStoryShowFailedHandler -= value);
        }

        public event EventHandler<AlbevioStoryShownEventArgs> AlbevioStoryShown
        {
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioStoryShownHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioStoryShownHandler -= value);
        }

        public event EventHandler<AlbevioUserInteractedEventArgs> AlbevioUserInteracted
        {
            // The last of the eight events sharing weakAlbevioListenerImplementor. Removing
            // handlers from all of them lets the implementor report empty.
            add => AddAlbevioListenerHandler(implementor => implementor.AlbevioUserInteractedHandler += value);
            remove => RemoveAlbevioListenerHandler(implementor => implementor.AlbevioUserInteractedHandler -= value);
        }

        /// <summary>
        /// Moments callbacks have a single Handler on their own implementor. It is installed as
        /// AlbevioMomentsListener on the first add and cleared when the last handler is removed.
        /// </summary>
        public event EventHandler<AlbevioMomentsEventArgs> AlbevioMoments
        {
            add
            {
                // The arguments are the weak slot, the factory, the installer that assigns
                // AlbevioMomentsListener, and the step that joins the handler. The factory and
                // installer run only when the slot holds no live implementor.
                EventHelper.AddEventHandler<IAlbevioMomentsListener, IAlbevioMomentsListenerImplementor>(
                    ref weakAlbevioMomentsListenerImplementor,
                    CreateAlbevioMomentsListenerImplementor,
                    listener => AlbevioMomentsListener = listener,
                    implementor => implementor.Handler += value);
            }
            remove
            {
                // Detaches first. If __IsEmpty then reports no handlers, the Java slot is set to
                // null and the weak slot is cleared. With no live implementor nothing happens.
                EventHelper.RemoveEventHandler<IAlbevioMomentsListener, IAlbevioMomentsListenerImplementor>(
                    ref weakAlbevioMomentsListenerImplementor,
                    IAlbevioMomentsListenerImplementor.__IsEmpty,
                    _ => AlbevioMomentsListener = null,
                    implementor => implementor.Handler -= value);
            }
        }

        public event EventHandler<AlbevioProductEventEventArgs> AlbevioProductEvent
        {
            // Product, hydration and cart handlers all go to the one implementor held in
            // weakAlbevioProductListenerImplementor.
            add => AddAlbevioProductListenerHandler(implementor => implementor.AlbevioProductEventHandler += value);
            remove => RemoveAlbevioProductListenerHandler(implementor => implementor.AlbevioProductEventHandler -= value);
        }

        public event EventHandler<AlbevioHydrationEventArgs> AlbevioHydration
        {
            add => AddAlbevioProductListenerHandler(implementor => implementor.AlbevioHydrationHandler += value);
            remove => RemoveAlbevioProductListenerHandler(implementor => implementor.AlbevioHydrationHandler -= value);
        }

        public event EventHandler<AlbevioUpdateCartEventEventArgs> AlbevioUpdateCartEvent
        {
            add => AddAlbevioProductListenerHandler(implementor => implementor.AlbevioUpdateCartEventHandler += value);
            remove => RemoveAlbevioProductListenerHandler(implementor => implementor.AlbevioUpdateCartEventHandler -= value);
        }

        /// <summary>
        /// Factory passed to EventHelper. It runs only when no live implementor is held.
        /// </summary>
        private IAlbevioListenerImplementor CreateAlbevioListenerImplementor()
        {
            return new IAlbevioListenerImplementor(this);
        }

        private IAlbevioMomentsListenerImplementor CreateAlbevioMomentsListenerImplementor()
        {
            return new IAlbevioMomentsListenerImplementor(this);
        }

        private IAlbevioProductListenerImplementor CreateAlbevioProductListenerImplementor()
        {
            return new IAlbevioProductListenerImplementor(this);
        }

        /// <summary>
        /// A new implementor is created and set as AlbevioListener only when no live one is held in
        /// the weak reference. Otherwise the handler is attached to the existing one.
        /// </summary>
        private void AddAlbevioListenerHandler(Action<IAlbevioListenerImplementor> attach)
        {
            // The setter lambda assigns through the AlbevioListener property, so installing goes
            // through setAlbevioListener on the Java side.
            EventHelper.AddEventHandler<IAlbevioListener, IAlbevioListenerImplementor>(
                ref weakAlbevioListenerImplementor,
                CreateAlbevioListenerImplementor,
                listener => AlbevioListener = listener,
                attach);
        }

        private void RemoveAlbevioListenerHandler(Action<IAlbevioListenerImplementor> detach)
        {
            // A remove with no live implementor does nothing. Otherwise detach runs even for a
            // handler that was never added, and the slot is cleared only once __IsEmpty reports
            // true.
            EventHelper.RemoveEventHandler<IAlbevioListener, IAlbevioListenerImplementor>(
                ref weakAlbevioListenerImplementor,
                IAlbevioListenerImplementor.__IsEmpty,
                _ => AlbevioListener = null,
                detach);
        }

        /// <summary>
        /// Same pattern as the story listener, but for AlbevioProductListener. Product, hydration
        /// and cart events all share this implementor.
        /// </summary>
        private void AddAlbevioProductListenerHandler(Action<IAlbevioProductListenerImplementor> attach)
        {
            EventHelper.AddEventHandler<IAlbevioProductListener, IAlbevioProductListenerImplementor>(
                ref weakAlbevioProductListenerImplementor,
                CreateAlbevioProductListenerImplementor,
                listener => AlbevioProductListener = listener,
                attach);
        }

        /// <summary>
        /// Clears AlbevioProductListener only after all three product-related events have dropped
        /// their handlers.
        /// </summary>
        private void RemoveAlbevioProductListenerHandler(Action<IAlbevioProductListenerImplementor> detach)
        {
            EventHelper.RemoveEventHandler<IAlbevioProductListener, IAlbevioProductListenerImplementor>(
                ref weakAlbevioProductListenerImplementor,
                IAlbevioProductListenerImplementor.__IsEmpty,
                _ => AlbevioProductListener = null,
                detach);
        }

        /// <summary>
        /// Null maps to IntPtr.Zero, which JNI receives as a null object. A non-null value passes
        /// the wrapper's current handle without taking a new reference, which is why each use is
        /// followed by KeepAlive.
        /// </summary>
        private static JniArgumentValue ToArgument(IJavaObject value)
        {
            return new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle);
        }

        /// <summary>
        /// SetHandle binds the new reference to this wrapper and takes over the local reference
        /// before FinishCreateInstance runs with this as its target, since that call needs the
        /// handle already set.
        /// </summary>
        private unsafe void CreateInstance(string signature, JniArgumentValue* args)
        {
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(signature, this, args);
        }

        /// <summary>
        /// Wraps the field's local reference with TransferLocalRef, so the wrapper takes over
        /// releasing it. A null field gives null.
        /// </summary>
        private T GetObjectField<T>(string fieldId) where T : class, IJavaObject
        {
            return Java.Lang.Object.GetObject<T>(
                _members.InstanceFields.GetObjectValue(fieldId, this).Handle,
                JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// The temporary local reference is deleted after the store. The Java field keeps its own
        /// reference to the object.
        /// </summary>
        private void SetObjectField(string fieldId, IJavaObject value)
        {
            IntPtr nativeValue = JNIEnv.ToLocalJniHandle(value);
            try
            {
                _members.InstanceFields.SetValue(fieldId, this, new JniObjectReference(nativeValue));
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeValue);
            }
        }

        /// <summary>
        /// Nonvirtual call to the getter, with the same ownership and null rules as GetObjectField.
        /// </summary>
        private unsafe T InvokeObjectGetter<T>(string methodId) where T : class, IJavaObject
        {
            return Java.Lang.Object.GetObject<T>(
                _members.InstanceMethods.InvokeNonvirtualObjectMethod(methodId, this, null).Handle,
                JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Common path for void methods with one object argument. null becomes Java null, and the
        /// argument is kept alive through the call.
        /// </summary>
        private unsafe void InvokeWithObject(string methodId, IJavaObject argument)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = ToArgument(argument);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod(methodId, this, args);
            }
            finally
            {
                GC.KeepAlive(argument);
            }
        }

        /// <summary>
        /// Shared by HandleStoryRequest and HandleAlternateStoryRequest. The argument order (view,
        /// group id, story id, playMode) must match both descriptors.
        /// </summary>
        private static unsafe void InvokeStaticStoryRequest(string methodId, AlbevioView view, string storyGroupId, string storyId, PlayMode playMode)
        {
            IntPtr nativeGroupId = JNIEnv.NewString(storyGroupId);
            IntPtr nativeStoryId = JNIEnv.NewString(storyId);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[4];
                args[0] = ToArgument(view);
                args[1] = new JniArgumentValue(nativeGroupId);
                args[2] = new JniArgumentValue(nativeStoryId);
                args[3] = ToArgument(playMode);
                // Static call, so no instance is passed apart from the view inside args.
                _members.StaticMethods.InvokeVoidMethod(methodId, args);
            }
            finally
            {
                // Both string references are released even when the Java call throws.
                JNIEnv.DeleteLocalRef(nativeGroupId);
                JNIEnv.DeleteLocalRef(nativeStoryId);
                GC.KeepAlive(view);
                GC.KeepAlive(playMode);
            }
        }
    }
}
