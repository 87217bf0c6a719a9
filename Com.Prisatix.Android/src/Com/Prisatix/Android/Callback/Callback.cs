/*
 * Exposes the static methods of one Java class to managed code as C# methods, with nothing kept
 * per instance. Each call builds a stack-allocated JNI argument array, maps a null managed
 * argument to a zero handle, and invokes the Java method through the shared _members table, which
 * looks it up by a "name.descriptor" id. The stream getters wrap the returned Java stream as a
 * System.IO.Stream and take over its local reference. Calls that pass a managed Java object keep
 * it alive in a finally block until the Java call has returned.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Net;
using Stream = System.IO.Stream;

namespace Com.Prisatix.Android.Callback
{
    /// <summary>
    /// Register maps this managed type to the Java class path; DoNotGenerateAcw means no Java
    /// wrapper class is generated for it, since the Java class already exists.
    /// </summary>
    [Register("com/prisatix/android/callback/Callback", DoNotGenerateAcw = true)]
    public sealed class Callback : Java.Lang.Object
    {
        /// <summary>
        /// Shared lookup table for the bound Java class; every method here resolves its Java member
        /// through it, and the class path string must match the Register attribute above or the
        /// class lookup fails.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/callback/Callback", typeof(Callback));

        /// <summary>
        /// JNI handle of the bound class, resolved through _members; internal, so only this
        /// assembly can read it.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Hands the shared table to the base Java.Lang.Object, which uses it for member lookups on
        /// this peer; hidden from editors and the debugger.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base binding runtime which Java class and
        /// managed type this binding stands for; both come from the same _members entry, so they
        /// stay consistent.
        /// </summary>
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
        /// Wraps an existing Java reference rather than creating one; transfer tells the base class
        /// whether it takes ownership of that reference. No public constructor exists, so managed
        /// code uses only the static methods.
        /// </summary>
        internal Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The descriptor reads as: takes one java.net.HttpURLConnection, returns a
        /// java.io.InputStream. Because C# picks overloads by static type, a variable declared as
        /// HttpURLConnection calls this one, while the same object held in a URLConnection variable
        /// calls the overload below, so which Java method runs depends on the declared type only.
        /// </summary>
        [Register("getInputStream", "(Ljava/net/HttpURLConnection;)Ljava/io/InputStream;", "")]
        public static unsafe Stream GetInputStream(HttpURLConnection conn)
        {
            // The id joins the Java method name and its JNI descriptor with a dot; it must match
            // the Register attribute exactly, since a mismatch makes the method lookup fail when
            // the call runs.
            const string __id = "getInputStream.(Ljava/net/HttpURLConnection;)Ljava/io/InputStream;";
            try
            {
                // stackalloc keeps the single argument off the heap; the buffer lives until this
                // method returns, which outlasts the synchronous Java call.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null connection is sent to Java as a zero handle, that is Java null; no
                // managed null check throws here.
                __args[0] = new JniArgumentValue(conn == null ? IntPtr.Zero : conn.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // TransferLocalRef hands the returned local reference to the wrapper, which
                // releases it, so the caller owns only the managed Stream.
                return InputStreamInvoker.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps conn reachable until the Java call returns; without it the GC could
                // collect the wrapper after its handle was read and release the Java object
                // mid-call.
                GC.KeepAlive(conn);
            }
        }

        /// <summary>
        /// Same steps as the overload above, but bound to the Java method whose descriptor takes a
        /// java.net.URLConnection.
        /// </summary>
        [Register("getInputStream", "(Ljava/net/URLConnection;)Ljava/io/InputStream;", "")]
        public static unsafe Stream GetInputStream(URLConnection conn)
        {
            const string __id = "getInputStream.(Ljava/net/URLConnection;)Ljava/io/InputStream;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(conn == null ? IntPtr.Zero : conn.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return InputStreamInvoker.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(conn);
            }
        }

        /// <summary>
        /// Writes go through the returned Stream to the Java OutputStream; the overload chosen
        /// follows the same declared-type rule as GetInputStream.
        /// </summary>
        [Register("getOutputStream", "(Ljava/net/HttpURLConnection;)Ljava/io/OutputStream;", "")]
        public static unsafe Stream GetOutputStream(HttpURLConnection conn)
        {
            const string __id = "getOutputStream.(Ljava/net/HttpURLConnection;)Ljava/io/OutputStream;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(conn == null ? IntPtr.Zero : conn.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // OutputStreamInvoker wraps the Java OutputStream and takes over the local
                // reference, as with the input streams.
                return OutputStreamInvoker.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(conn);
            }
        }

        [Register("getOutputStream", "(Ljava/net/URLConnection;)Ljava/io/OutputStream;", "")]
        public static unsafe Stream GetOutputStream(URLConnection conn)
        {
            const string __id = "getOutputStream.(Ljava/net/URLConnection;)Ljava/io/OutputStream;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(conn == null ? IntPtr.Zero : conn.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return OutputStreamInvoker.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(conn);
            }
        }

        /// <summary>
        /// The descriptor ends in I, so the Java method returns a primitive int that
        /// InvokeInt32Method hands back directly, with no reference to release.
        /// </summary>
        [Register("getResponseCode", "(Ljava/net/HttpURLConnection;)I", "")]
        public static unsafe int GetResponseCode(HttpURLConnection conn)
        {
            const string __id = "getResponseCode.(Ljava/net/HttpURLConnection;)I";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(conn == null ? IntPtr.Zero : conn.Handle);
                return _members.StaticMethods.InvokeInt32Method(__id, __args);
            }
            finally
            {
                GC.KeepAlive(conn);
            }
        }

        /// <summary>
        /// Despite the name, this is a static void call: it returns nothing and builds no managed
        /// object.
        /// </summary>
        [Register("newInstance", "(Ljava/net/HttpURLConnection;)V", "")]
        public static unsafe void NewInstance(HttpURLConnection conn)
        {
            const string __id = "newInstance.(Ljava/net/HttpURLConnection;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(conn == null ? IntPtr.Zero : conn.Handle);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(conn);
            }
        }

        /// <summary>
        /// Most _enter methods pass the event's subject to Java, while every _exit method takes no
        /// arguments.
        /// </summary>
        [Register("onClick_enter", "(Landroid/view/View;)V", "")]
        public static unsafe void OnClick_enter(global::Android.Views.View view)
        {
            const string __id = "onClick_enter.(Landroid/view/View;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(view);
            }
        }

        /// <summary>
        /// With no arguments there is nothing to marshal or keep alive, so null is passed instead
        /// of an argument array and no try/finally is needed.
        /// </summary>
        [Register("onClick_exit", "()V", "")]
        public static unsafe void OnClick_exit()
        {
            const string __id = "onClick_exit.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        /// <summary>
        /// Passes the Application object's handle to Java; the GC.KeepAlive below keeps it valid
        /// for the call.
        /// </summary>
        [Register("onCreate", "(Landroid/app/Application;)V", "")]
        public static unsafe void OnCreate(global::Android.App.Application application)
        {
            const string __id = "onCreate.(Landroid/app/Application;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(application == null ? IntPtr.Zero : application.Handle);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(application);
            }
        }

        /// <summary>
        /// Two slots: the view handle, then pos as a Java int passed by value; only the view needs
        /// keeping alive. Example: OnItemClick_enter(v, 3) sends v's handle and 3.
        /// </summary>
        [Register("onItemClick_enter", "(Landroid/view/View;I)V", "")]
        public static unsafe void OnItemClick_enter(global::Android.Views.View view, int pos)
        {
            const string __id = "onItemClick_enter.(Landroid/view/View;I)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
                __args[1] = new JniArgumentValue(pos);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(view);
            }
        }

        [Register("onItemClick_exit", "()V", "")]
        public static unsafe void OnItemClick_exit()
        {
            const string __id = "onItemClick_exit.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        /// <summary>
        /// Same argument layout as OnItemClick_enter, bound to a different Java method.
        /// </summary>
        [Register("onItemSelected_enter", "(Landroid/view/View;I)V", "")]
        public static unsafe void OnItemSelected_enter(global::Android.Views.View view, int pos)
        {
            const string __id = "onItemSelected_enter.(Landroid/view/View;I)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
                __args[1] = new JniArgumentValue(pos);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(view);
            }
        }

        [Register("onItemSelected_exit", "()V", "")]
        public static unsafe void OnItemSelected_exit()
        {
            const string __id = "onItemSelected_exit.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        /// <summary>
        /// Same try/finally shape as the view methods, but the argument is an interface value.
        /// </summary>
        [Register("onMenuItemClick_enter", "(Landroid/view/MenuItem;)V", "")]
        public static unsafe void OnMenuItemClick_enter(global::Android.Views.IMenuItem menuItem)
        {
            const string __id = "onMenuItemClick_enter.(Landroid/view/MenuItem;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // IMenuItem is an interface, so the value is cast to Java.Lang.Object to read its
                // handle; an implementation that does not derive from Java.Lang.Object makes the
                // cast throw InvalidCastException before any Java call.
                __args[0] = new JniArgumentValue(menuItem == null ? IntPtr.Zero : ((Java.Lang.Object)menuItem).Handle);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(menuItem);
            }
        }

        [Register("onMenuItemClick_exit", "()V", "")]
        public static unsafe void OnMenuItemClick_exit()
        {
            const string __id = "onMenuItemClick_exit.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        /// <summary>
        /// Same marshaling as OnMenuItemClick_enter, including the cast to Java.Lang.Object.
        /// </summary>
        [Register("onOptionsItemSelected_enter", "(Landroid/view/MenuItem;)V", "")]
        public static unsafe void OnOptionsItemSelected_enter(global::Android.Views.IMenuItem menuItem)
        {
            const string __id = "onOptionsItemSelected_enter.(Landroid/view/MenuItem;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(menuItem == null ? IntPtr.Zero : ((Java.Lang.Object)menuItem).Handle);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(menuItem);
            }
        }

        [Register("onOptionsItemSelected_exit", "()V", "")]
        public static unsafe void OnOptionsItemSelected_exit()
        {
            const string __id = "onOptionsItemSelected_exit.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        /// <summary>
        /// Takes only an int, which is copied into the argument array, so there is no managed
        /// object to keep alive and no try/finally.
        /// </summary>
        [Register("onPageSelected_enter", "(I)V", "")]
        public static unsafe void OnPageSelected_enter(int pos)
        {
            const string __id = "onPageSelected_enter.(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(pos);
            _members.StaticMethods.InvokeVoidMethod(__id, __args);
        }

        [Register("onPageSelected_exit", "()V", "")]
        public static unsafe void OnPageSelected_exit()
        {
            const string __id = "onPageSelected_exit.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        /// <summary>
        /// Unlike the other _enter methods, this one takes no arguments.
        /// </summary>
        [Register("onRefresh_enter", "()V", "")]
        public static unsafe void OnRefresh_enter()
        {
            const string __id = "onRefresh_enter.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        [Register("onRefresh_exit", "()V", "")]
        public static unsafe void OnRefresh_exit()
        {
            const string __id = "onRefresh_exit.()V";
            _members.StaticMethods.InvokeVoidMethod(__id, null);
        }

        /// <summary>
        /// Passes the URLConnection to a static void Java method; unlike the stream getters, it has
        /// no HttpURLConnection overload.
        /// </summary>
        [Register("openConnection", "(Ljava/net/URLConnection;)V", "")]
        public static unsafe void OpenConnection(URLConnection conn)
        {
            const string __id = "openConnection.(Ljava/net/URLConnection;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(conn == null ? IntPtr.Zero : conn.Handle);
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                GC.KeepAlive(conn);
            }
        }
    }
}
