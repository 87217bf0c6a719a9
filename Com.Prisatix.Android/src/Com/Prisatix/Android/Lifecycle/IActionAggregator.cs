/*
 * Binds a Java interface with two methods: one picks a user action from a string and a
 * MeasurementPoint, and the other combines a lifecycle action and a user action under a
 * LifecycleController.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using JavaObject = Java.Lang.Object;

namespace Com.Prisatix.Android.Lifecycle
{
    /// <summary>
    /// The third Register argument names the invoker type that wraps a Java object implementing
    /// this interface for managed callers.
    /// </summary>
    [Register ("com/prisatix/android/lifecycle/ActionAggregator", "", "Com.Prisatix.Android.Lifecycle.IActionAggregatorInvoker")]
    public interface IActionAggregator : IJavaObject, IDisposable, IJavaPeerable
    {

        /// <summary>
        /// The trailing "V" marks a void return, and the three parameters match the Java types in
        /// the signature, in the same order.
        /// </summary>
        [Register ("aggregateAction", "(Lcom/prisatix/android/lifecycle/action/LifecycleAction;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/lifecycle/LifecycleController;)V", "GetAggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_Handler:Com.Prisatix.Android.Lifecycle.IActionAggregatorInvoker, Prisatix.Xamarin.Binding.Android")]
        void AggregateAction (Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction p0, Com.Prisatix.Android.Useraction.IUserAction p1, LifecycleController p2);

        /// <summary>
        /// Returns the bound UserAction interface rather than a concrete class, so any Java
        /// implementation can come back.
        /// </summary>
        [Register ("determineUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;", "GetDetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler:Com.Prisatix.Android.Lifecycle.IActionAggregatorInvoker, Prisatix.Xamarin.Binding.Android")]
        Com.Prisatix.Android.Useraction.IUserAction DetermineUserAction (string p0, Com.Prisatix.Android.Agent.Measurement.MeasurementPoint p1);

    }
}
