// Stand-in for the Kotlin standard library binding (Xamarin.Kotlin.StdLib): the types that the
// stories SDK binding names. The Kotlin runtime is not here.
using System;
using Android.Runtime;

namespace Kotlin
{
    [Register("kotlin/Pair", DoNotGenerateAcw = true)]
    public partial class Pair : Java.Lang.Object
    {
        public Pair(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    [Register("kotlin/Lazy", "", "Kotlin.ILazyInvoker")]
    public partial interface ILazy : IJavaObject
    {
    }
}

namespace Kotlin.Reflect
{
    [Register("kotlin/reflect/KProperty", "", "Kotlin.Reflect.IKPropertyInvoker")]
    public partial interface IKProperty : IJavaObject
    {
    }
}
