/*
 * Gives managed code access to a Java EventWriter, which turns an EventSegment into text.
 * ToBeaconString passes the segment's handle to the Java method and returns the result as a
 * java.lang.StringBuilder peer, not as a managed string. A writer comes either from the public
 * constructor, which creates a new Java object, or from the protected constructor the runtime uses
 * to wrap an existing one. The static _members table resolves the method by its name-and-signature
 * key. The cb_/n_ pair lets Java calls reach an override in a managed subclass.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Lang;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Events.Eventsapi
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventWriter']"
    [global::Android.Runtime.Register("com/prisatix/android/agent/events/eventsapi/EventWriter", DoNotGenerateAcw = true)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2077:RequiresUnreferencedCode", Justification = "False positive warning - inherits JniPeerMembers from a type with RequiresUnreferencedCode")]
    public partial class EventWriter : global::Java.Lang.Object
    {
        /// <summary>
        /// Lookup table for the Java EventWriter class, shared by all instances and used to resolve
        /// the constructor and toBeaconString.
        /// </summary>
        static readonly JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/prisatix/android/agent/events/eventsapi/EventWriter", typeof(EventWriter));

        /// <summary>
        /// Java class handle for EventWriter. It hides the member of the same name on
        /// Java.Lang.Object.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        protected override IntPtr ThresholdClass
        {
            // Marks EventWriter as the Java class this binding stands for, so a managed subclass
            // can be told apart when a call is dispatched.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java writer without running a Java constructor. transfer decides
        /// whether the reference is taken over.
        /// </summary>
        protected EventWriter(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventWriter']/constructor[@name='EventWriter' and count(parameter)=0]"
        [Register(".ctor", "()V", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        public unsafe EventWriter() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            try
            {
                // A handle that is already set means the Java object exists, for instance during
                // activation from Java, so no second object is created.
                if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                    return;

                // The runtime type is passed so that a managed subclass gets its own Java class.
                // SetHandle then binds this peer before FinishCreateInstance completes
                // construction.
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), null);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, null);
            }
            finally
            {
            }
        }

        static Delegate? cb_toBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_;
#pragma warning disable 0169
        /// <summary>
        /// Handler named by ToBeaconString's Register attribute. It builds the delegate once and
        /// caches it for reuse.
        /// </summary>
        static Delegate GetToBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_Handler()
        {
            if (cb_toBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_ == null)
                cb_toBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_ToBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_);
            return cb_toBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_!;
        }

        /// <summary>
        /// Called from Java. It wraps both the writer and the segment argument without taking
        /// ownership of either reference, then calls the virtual ToBeaconString so a managed
        /// override runs.
        /// </summary>
        static IntPtr n_ToBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_(IntPtr jnienv, IntPtr native__this, IntPtr native_eventSegment)
        {
            var __this = global::Java.Lang.Object.GetObject<EventWriter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // A zero segment handle becomes a null EventSegment, which is passed on to
            // ToBeaconString.
            var eventSegment = global::Java.Lang.Object.GetObject<EventSegment>(native_eventSegment, JniHandleOwnership.DoNotTransfer);
            // The StringBuilder result goes back to Java as a new local reference.
            return JNIEnv.ToLocalJniHandle(__this.ToBeaconString(eventSegment));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventWriter']/method[@name='toBeaconString' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.events.eventsapi.EventSegment']]"
        [Register("toBeaconString", "(Lcom/prisatix/android/agent/events/eventsapi/EventSegment;)Ljava/lang/StringBuilder;", "GetToBeaconString_Lcom_prisatix_android_agent_events_eventsapi_EventSegment_Handler")]
        public unsafe virtual global::Java.Lang.StringBuilder? ToBeaconString(global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment? eventSegment)
        {
            // The signature takes an EventSegment and returns java.lang.StringBuilder, so callers
            // get a Java peer and need ToString for managed text.
            const string __id = "toBeaconString.(Lcom/prisatix/android/agent/events/eventsapi/EventSegment;)Ljava/lang/StringBuilder;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null segment goes to Java as a zero handle. Otherwise the segment's existing
                // handle is borrowed for the call.
                __args[0] = new JniArgumentValue((eventSegment == null) ? IntPtr.Zero : ((global::Java.Lang.Object)eventSegment).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                // GetObject wraps the returned builder and releases the local reference. A Java
                // null result becomes null.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.StringBuilder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the segment's managed peer alive until the Java call has finished with its
                // handle.
                global::System.GC.KeepAlive(eventSegment);
            }
        }

    }
}
