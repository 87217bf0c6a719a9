// Stand-in for Mono.Android's Java.Lang.Object: the managed peer of a Java object. There is no
// Java VM here; a peer keeps its handle and plain .NET object behaviour.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; protected set; }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
