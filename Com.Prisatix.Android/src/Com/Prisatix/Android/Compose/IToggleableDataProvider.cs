/*
 * Binds a Java interface with one method that returns a source name as a string.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using JavaObject = Java.Lang.Object;

namespace Com.Prisatix.Android.Compose
{
    [Register ("com/prisatix/android/compose/ToggleableDataProvider", "", "Com.Prisatix.Android.Compose.IToggleableDataProviderInvoker")]
    public interface IToggleableDataProvider : IJavaObject, IDisposable, IJavaPeerable
    {

        /// <summary>
        /// Java returns java.lang.String, which the binding marshals into a managed string.
        /// </summary>
        [Register ("providesSourceName", "()Ljava/lang/String;", "GetProvidesSourceNameHandler:Com.Prisatix.Android.Compose.IToggleableDataProviderInvoker, Prisatix.Xamarin.Binding.Android")]
        string ProvidesSourceName ();

    }
}
