/*
 * Exposes the Java enum ServerConfiguration$Status to managed code. The Ok and Error properties
 * read the enum's static fields, ValueOf and Values call its static methods, and all of them
 * resolve members through the shared _members table. The constructor is internal, so managed code
 * cannot create constants, and the class is sealed, so nothing can be overridden and no callback
 * connectors exist here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Conf
{
    public partial class ServerConfiguration
    {
        [global::Android.Runtime.RegisterAttribute("com/prisatix/android/agent/conf/ServerConfiguration$Status", DoNotGenerateAcw = true)]
        public sealed partial class Status : global::Java.Lang.Enum
        {

            /// <summary>
            /// Each read fetches the static field ERROR through JNI and wraps it. GetObject reuses
            /// a registered peer for the same Java object, so repeated reads return the existing
            /// wrapper while it is still alive.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("ERROR")]
            public static global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status Error
            {
                get
                {
                    // The key format is FIELD.descriptor: the field ERROR, whose type is Status.
                    const string __id = "ERROR.Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;";
                    try
                    {
                        var __v = _members.StaticFields.GetObjectValue(__id);
                        return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status>(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                    }
                    finally
                    {
                    }
                }
            }

            /// <summary>
            /// Read the same way as Error, from the static field OK.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("OK")]
            public static global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status Ok
            {
                get
                {
                    const string __id = "OK.Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;";
                    try
                    {
                        var __v = _members.StaticFields.GetObjectValue(__id);
                        return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status>(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                    }
                    finally
                    {
                    }
                }
            }

            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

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

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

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
            /// GetObject uses this constructor to wrap references that Java returns, such as the
            /// constants above.
            /// </summary>
            internal Status(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Looks up a constant by name through Java's valueOf, so Java's enum rules apply. The
            /// match is exact: "OK" yields Ok, while "Ok" makes Java throw IllegalArgumentException
            /// and a null name makes it throw NullPointerException. Either exception surfaces as a
            /// Java exception in managed code.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("valueOf", "(Ljava/lang/String;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;", "")]
            public static unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status ValueOf(string? name)
            {
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;";
                // NewString creates a local Java string, or IntPtr.Zero for a null name, that this
                // method owns. The DeleteLocalRef in finally releases it and runs even when
                // valueOf throws.
                IntPtr native_name = global::Android.Runtime.JNIEnv.NewString(name);
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                try
                {
                    global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                    return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status>(__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Returns all constants in Java declaration order. Java's values() gives a new array
            /// on each call, so the managed array is a fresh copy that callers may modify.
            /// </summary>
            [global::Android.Runtime.RegisterAttribute("values", "()[Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;", "")]
            public static unsafe global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status?[] Values()
            {
                const string __id = "values.()[Lcom/prisatix/android/agent/conf/ServerConfiguration$Status;";
                try
                {
                    // GetArray converts the Java array element by element into Status wrappers,
                    // and TransferLocalRef releases the array's local reference afterwards. The !
                    // hides a possible null result from the nullable checker.
                    return (global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status?[]?)global::Android.Runtime.JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod(__id, null).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof(global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status))!;
                }
                finally
                {
                }
            }

            /// <summary>
            /// Member table for the Java enum class. It caches field and method IDs under the keys
            /// above.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/prisatix/android/agent/conf/ServerConfiguration$Status", typeof(global::Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration.Status));
        }
    }
}
