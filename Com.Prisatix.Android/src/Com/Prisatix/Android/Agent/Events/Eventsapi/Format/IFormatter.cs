/*
 * Binds a Java interface with one conversion method, so managed code can implement or call a Java
 * formatter.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using JavaObject = Java.Lang.Object;

namespace Com.Prisatix.Android.Agent.Events.Eventsapi.Format
{
    [Register ("com/prisatix/android/agent/events/eventsapi/format/Formatter", "", "Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IFormatterInvoker")]
    [JavaTypeParameters (new string [] { "T", "R" })]
    public interface IFormatter : IJavaObject, IDisposable, IJavaPeerable
    {

        // The Java type parameters T and R are erased to java.lang.Object in this signature, so
        // callers must cast the result.
        [Register ("format", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetFormat_Ljava_lang_Object_Handler:Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IFormatterInvoker, Prisatix.Xamarin.Binding.Android")]
        JavaObject Format (JavaObject p0);

    }
}
