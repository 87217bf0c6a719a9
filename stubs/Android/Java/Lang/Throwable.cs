// Stand-in for Mono.Android's Java.Lang.Throwable and Java.Lang.Exception: Java exceptions as
// .NET exceptions.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Throwable : System.Exception, IJavaObject
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; protected set; }

        public void Dispose()
        {
        }
    }

    public partial class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
