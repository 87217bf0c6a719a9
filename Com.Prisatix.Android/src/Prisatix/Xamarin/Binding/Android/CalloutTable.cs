/*
 * Binds a Java class over JNI whose members add and remove CustomSegment action events, add other
 * events, purge, change a send timeout and report whether it is time to send. Each virtual member
 * forwards to the Java implementation through the shared _members table. Each also has a cached
 * delegate and an n_ callback, so Java can call into a managed subclass that overrides it. The
 * constructor takes an int timeout while ChangeSendEventTimeout takes a long, following the Java
 * signatures.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/CalloutTable", DoNotGenerateAcw=true)]
	public class CalloutTable : global::Java.Lang.Object {
		/// <summary>
		/// Per-class JNI member cache. Every constructor, method and property id below is resolved
		/// against this Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/CalloutTable", typeof (CalloutTable));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Exposes the shared member table to the runtime's invoke helpers.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, lets the invoke helpers call the Java implementation
		/// directly when a managed subclass calls base, instead of re-entering its override.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether the given reference is taken
		/// over.
		/// </summary>
		protected CalloutTable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']/constructor[@name='CalloutTable' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register (".ctor", "(I)V", "")]
		public unsafe CalloutTable (int sendTimeout) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists and only the managed peer is
			// being attached.
			if (Handle != IntPtr.Zero)
				return;

			// The timeout is passed as a JNI int (I). Since it is a primitive, nothing needs
			// keeping alive after the call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (sendTimeout);
			const string __id = "(I)V";
			try {
				// Start creates the Java object for the runtime type and SetHandle binds it here.
				// Finish then runs the "(I)V" constructor with the same argument.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cached for the isItTimeToSend callback. The Register attribute naming
		/// GetIsItTimeToSendHandler sits on the property's getter, not on a method.
		/// </summary>
		static Delegate cb_isItTimeToSend;
#pragma warning disable 0169
		static Delegate GetIsItTimeToSendHandler ()
		{
			if (cb_isItTimeToSend == null)
				cb_isItTimeToSend = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsItTimeToSend);
			return cb_isItTimeToSend;
		}

		/// <summary>
		/// Java's isItTimeToSend call on a managed subclass lands here and reads the virtual
		/// property, so an overriding getter decides the answer.
		/// </summary>
		static bool n_IsItTimeToSend (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.CalloutTable __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CalloutTable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsItTimeToSend;
		}
#pragma warning restore 0169

		public virtual unsafe bool IsItTimeToSend {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']/method[@name='isItTimeToSend' and count(parameter)=0]"
			[Register ("isItTimeToSend", "()Z", "GetIsItTimeToSendHandler")]
			get {
				const string __id = "isItTimeToSend.()Z";
				try {
					// Boolean call to Java that returns whatever the Java method reports, with no
					// conversion.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cached for Java's addActionEvent callback.
		/// </summary>
		static Delegate cb_addActionEvent_Lcom_prisatix_android_agent_CustomSegment_;
#pragma warning disable 0169
		static Delegate GetAddActionEvent_Lcom_prisatix_android_agent_CustomSegment_Handler ()
		{
			if (cb_addActionEvent_Lcom_prisatix_android_agent_CustomSegment_ == null)
				cb_addActionEvent_Lcom_prisatix_android_agent_CustomSegment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddActionEvent_Lcom_prisatix_android_agent_CustomSegment_);
			return cb_addActionEvent_Lcom_prisatix_android_agent_CustomSegment_;
		}

		/// <summary>
		/// The table and the segment are both looked up with DoNotTransfer, because the references
		/// belong to the JNI caller. A zero segment handle gives a null segment.
		/// </summary>
		static void n_AddActionEvent_Lcom_prisatix_android_agent_CustomSegment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_segment)
		{
			global::Prisatix.Xamarin.Binding.Android.CalloutTable __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CalloutTable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.CustomSegment segment = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CustomSegment> (native_segment, JniHandleOwnership.DoNotTransfer);
			__this.AddActionEvent (segment);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']/method[@name='addActionEvent' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.CustomSegment']]"
		[Register ("addActionEvent", "(Lcom/prisatix/android/agent/CustomSegment;)V", "GetAddActionEvent_Lcom_prisatix_android_agent_CustomSegment_Handler")]
		public virtual unsafe void AddActionEvent (global::Prisatix.Xamarin.Binding.Android.CustomSegment segment)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null segment is passed as a zero handle, so Java receives null.
				__args [0] = new JniArgumentValue (segment == null ? IntPtr.Zero : segment.Handle);
				const string __id = "addActionEvent.(Lcom/prisatix/android/agent/CustomSegment;)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			} finally {
				// Keeps the segment wrapper alive until Java has returned, so its handle stays
				// valid throughout the call.
				global::System.GC.KeepAlive (segment);
			}
		}

		/// <summary>
		/// Delegate cached for Java's addOtherEvent callback.
		/// </summary>
		static Delegate cb_addOtherEvent;
#pragma warning disable 0169
		static Delegate GetAddOtherEventHandler ()
		{
			if (cb_addOtherEvent == null)
				cb_addOtherEvent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_AddOtherEvent);
			return cb_addOtherEvent;
		}

		static void n_AddOtherEvent (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.CalloutTable __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CalloutTable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AddOtherEvent ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']/method[@name='addOtherEvent' and count(parameter)=0]"
		[Register ("addOtherEvent", "()V", "GetAddOtherEventHandler")]
		public virtual unsafe void AddOtherEvent ()
		{
			const string __id = "addOtherEvent.()V";
			try {
				// No arguments, so a null argument buffer is passed. Dispatch follows the same
				// direct-or-virtual rule as the other methods.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cached for Java's changeSendEventTimeout callback.
		/// </summary>
		static Delegate cb_changeSendEventTimeout_J;
#pragma warning disable 0169
		static Delegate GetChangeSendEventTimeout_JHandler ()
		{
			if (cb_changeSendEventTimeout_J == null)
				cb_changeSendEventTimeout_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_ChangeSendEventTimeout_J);
			return cb_changeSendEventTimeout_J;
		}

		/// <summary>
		/// newTimeout arrives as a 64-bit long (J), matching changeSendEventTimeout's signature,
		/// which differs from the constructor's int.
		/// </summary>
		static void n_ChangeSendEventTimeout_J (IntPtr jnienv, IntPtr native__this, long newTimeout)
		{
			global::Prisatix.Xamarin.Binding.Android.CalloutTable __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CalloutTable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ChangeSendEventTimeout (newTimeout);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']/method[@name='changeSendEventTimeout' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("changeSendEventTimeout", "(J)V", "GetChangeSendEventTimeout_JHandler")]
		public virtual unsafe void ChangeSendEventTimeout (long newTimeout)
		{
			// Only a primitive is passed, so the buffer is built outside the try and nothing needs
			// keeping alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (newTimeout);
			const string __id = "changeSendEventTimeout.(J)V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cached for Java's purge callback.
		/// </summary>
		static Delegate cb_purge;
#pragma warning disable 0169
		static Delegate GetPurgeHandler ()
		{
			if (cb_purge == null)
				cb_purge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Purge);
			return cb_purge;
		}

		static void n_Purge (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.CalloutTable __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CalloutTable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Purge ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']/method[@name='purge' and count(parameter)=0]"
		[Register ("purge", "()V", "GetPurgeHandler")]
		public virtual unsafe void Purge ()
		{
			const string __id = "purge.()V";
			try {
				// Forwards purge to Java with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cached for Java's removeActionSendEvent callback, which returns a boolean.
		/// </summary>
		static Delegate cb_removeActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_;
#pragma warning disable 0169
		static Delegate GetRemoveActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_Handler ()
		{
			if (cb_removeActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_ == null)
				cb_removeActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_RemoveActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_);
			return cb_removeActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_;
		}

		/// <summary>
		/// The override's boolean result is handed back to Java as the JNI boolean return value.
		/// </summary>
		static bool n_RemoveActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_segment)
		{
			global::Prisatix.Xamarin.Binding.Android.CalloutTable __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CalloutTable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.CustomSegment segment = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.CustomSegment> (native_segment, JniHandleOwnership.DoNotTransfer);
			return __this.RemoveActionSendEvent (segment);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CalloutTable']/method[@name='removeActionSendEvent' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.CustomSegment']]"
		[Register ("removeActionSendEvent", "(Lcom/prisatix/android/agent/CustomSegment;)Z", "GetRemoveActionSendEvent_Lcom_prisatix_android_agent_CustomSegment_Handler")]
		public virtual unsafe bool RemoveActionSendEvent (global::Prisatix.Xamarin.Binding.Android.CustomSegment segment)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null segment becomes a zero handle, meaning Java null.
				__args [0] = new JniArgumentValue (segment == null ? IntPtr.Zero : segment.Handle);
				const string __id = "removeActionSendEvent.(Lcom/prisatix/android/agent/CustomSegment;)Z";
				// Returns the Java method's boolean unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the segment wrapper reachable until the JNI call has finished, so its
				// handle cannot be released mid-call.
				global::System.GC.KeepAlive (segment);
			}
		}

	}
}
