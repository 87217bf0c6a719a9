// Stand-in for Mono.Android's Java.Lang.Throwable and Java.Lang.Exception: Java exceptions as
// .NET exceptions.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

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

        public virtual JniPeerMembers JniPeerMembers => _members;

        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => typeof(Throwable);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
        }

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
