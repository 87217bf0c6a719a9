/*
 * Binds a Java interface with a single method that yields a MeasurementPoint, so either Java or C#
 * can supply measurements.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using JavaObject = Java.Lang.Object;

namespace Com.Prisatix.Android.Agent.Measurement
{
    [Register ("com/prisatix/android/agent/measurement/MeasurementProvider", "", "Com.Prisatix.Android.Agent.Measurement.IMeasurementProviderInvoker")]
    public interface IMeasurementProvider : IJavaObject, IDisposable, IJavaPeerable
    {

        /// <summary>
        /// The signature "()" means no arguments; the handler string routes Java calls to a managed
        /// implementation.
        /// </summary>
        [Register ("measure", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetMeasureHandler:Com.Prisatix.Android.Agent.Measurement.IMeasurementProviderInvoker, Prisatix.Xamarin.Binding.Android")]
        MeasurementPoint Measure ();

    }
}
