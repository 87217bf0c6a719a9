/*
 * Gives managed code access to a Java event segment and to its nested builder over JNI. A caller
 * creates a Builder and chains With* calls, which pass an event name, server id, session, payload
 * string and the ForwardToGrail flag to the Java builder. Build then returns an EventSegment peer,
 * and its three getters read those values back from Java. Every call finds its Java method in a
 * static _members table using a "name.signature" key. Returned local references are handed over
 * with TransferLocalRef, so they are released once wrapped. The cb_* fields and n_* methods carry
 * calls the other way, from Java into managed overrides of these members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Events.Eventsapi
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment']"
    [global::Android.Runtime.Register("com/prisatix/android/agent/events/eventsapi/EventSegment", DoNotGenerateAcw = true)]
    public partial class EventSegment : CustomSegment
    {
        /// <summary>
        /// Shared lookup table for the Java EventSegment class. It holds the class reference and
        /// resolves the method IDs that the getters look up by their "name.signature" keys.
        /// </summary>
        static readonly JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/agent/events/eventsapi/EventSegment", typeof (EventSegment));

        /// <summary>
        /// Handle of the Java class held by _members. The `new` modifier hides the base member of
        /// the same name, so code that asks this type gets EventSegment's Java class rather than
        /// CustomSegment's.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Returning this type's own table makes the Java.Lang.Object invocation helpers
            // resolve members against EventSegment instead of the base class.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        protected override IntPtr ThresholdClass {
            // ThresholdClass and ThresholdType tell the Java.Lang.Object machinery which Java
            // class and which managed type this binding stands for. It uses them to tell a plain
            // EventSegment from a managed subclass when it decides how to dispatch a call.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime uses this constructor to wrap a Java object that already exists, and no Java
        /// constructor runs. transfer says whether the new peer takes over the reference it is
        /// given or only borrows it.
        /// </summary>
        protected EventSegment(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment']/method[@name='getEventName' and count(parameter)=0]"
        public unsafe virtual global::System.String? EventName {
            [Register("getEventName", "()Ljava/lang/String;", "GetGetEventNameHandler")]
            get {
                // The key joins the Java method name and its JNI signature: no parameters,
                // returning java.lang.String.
                const string __id = "getEventName.()Ljava/lang/String;";
            try {
                // A virtual call, so a Java override of getEventName is honoured. The result is a
                // local reference, and a Java null comes back as a zero handle.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // With TransferLocalRef, GetString deletes the local reference after copying its
                // characters into a managed string, so repeated reads do not pile up references.
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }
        }

#pragma warning disable 0169
        /// <summary>
        /// Delegate for the Java-to-managed path of getEventName. It is built on the first request
        /// and reused after that.
        /// </summary>
        static Delegate? cb_getEventName;
		/// <summary>
		/// The Register attribute on the EventName getter names this handler. The runtime calls it
		/// when it binds native methods for a Java class that backs a managed subclass, so Java
		/// calls to getEventName reach managed code.
		/// </summary>
		static Delegate GetGetEventNameHandler ()
		{
			if (cb_getEventName == null)
				cb_getEventName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEventName);
			return cb_getEventName!;
		}

		/// <summary>
		/// Called from Java. It finds the managed peer for the Java `this` without taking ownership
		/// of that reference. It then reads the virtual EventName, so a managed override runs, and
		/// returns the value as a new Java string local reference.
		/// </summary>
		static IntPtr n_GetEventName (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewString (__this.EventName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment']/method[@name='getForwardToGrail' and count(parameter)=0]"
        public unsafe virtual bool ForwardToGrail {
            [Register("getForwardToGrail", "()Z", "GetGetForwardToGrailHandler")]
            get {
                // Signature ()Z: no arguments, returning a Java boolean. JNI returns a boolean as
                // a plain value, so there is no reference to release.
                const string __id = "getForwardToGrail.()Z";
            try {
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            } finally {
            }
        }
        }

#pragma warning disable 0169
        /// <summary>
        /// Delegate for Java calls to getForwardToGrail, created lazily just as cb_getEventName is.
        /// </summary>
        static Delegate? cb_getForwardToGrail;
		static Delegate GetGetForwardToGrailHandler ()
		{
			if (cb_getForwardToGrail == null)
				cb_getForwardToGrail = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetForwardToGrail);
			return cb_getForwardToGrail!;
		}

		/// <summary>
		/// Java-facing callback for getForwardToGrail. The bool from the managed property goes back
		/// to Java as it is, with no conversion.
		/// </summary>
		static bool n_GetForwardToGrail (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.ForwardToGrail;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment']/method[@name='getUrlEncodedJsonPayload' and count(parameter)=0]"
        public unsafe virtual global::System.String? UrlEncodedJsonPayload {
            [Register("getUrlEncodedJsonPayload", "()Ljava/lang/String;", "GetGetUrlEncodedJsonPayloadHandler")]
            get {
                // Same string-returning shape as EventName: no parameters, returning
                // java.lang.String.
                const string __id = "getUrlEncodedJsonPayload.()Ljava/lang/String;";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // GetString copies the payload text and releases the local reference. The text is
                // not decoded or checked here.
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }
        }

#pragma warning disable 0169
        /// <summary>
        /// Delegate for Java calls to getUrlEncodedJsonPayload, created on first use.
        /// </summary>
        static Delegate? cb_getUrlEncodedJsonPayload;
		static Delegate GetGetUrlEncodedJsonPayloadHandler ()
		{
			if (cb_getUrlEncodedJsonPayload == null)
				cb_getUrlEncodedJsonPayload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUrlEncodedJsonPayload);
			return cb_getUrlEncodedJsonPayload!;
		}

		/// <summary>
		/// Java-facing callback that reads the managed UrlEncodedJsonPayload and returns it to Java
		/// as a new string local reference.
		/// </summary>
		static IntPtr n_GetUrlEncodedJsonPayload (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewString (__this.UrlEncodedJsonPayload);
		}
#pragma warning restore 0169

		// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']"
		[global::Android.Runtime.Register ("com/prisatix/android/agent/events/eventsapi/EventSegment$Builder", DoNotGenerateAcw=true)]
		public partial class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Separate lookup table for the nested Java class. The `$` form is the JNI name of a
			/// nested class and must match the Java side exactly.
			/// </summary>
			static readonly JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/agent/events/eventsapi/EventSegment$Builder", typeof (Builder));

			/// <summary>
			/// Java class handle for EventSegment$Builder. It hides Java.Lang.Object's member of
			/// the same name.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returning the Builder table makes invocation helpers resolve builder methods
				// against EventSegment$Builder.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
			protected override IntPtr ThresholdClass {
				// Marks EventSegment$Builder as the Java class this binding stands for, so the
				// base class can tell a managed subclass apart when it dispatches.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not necessary to have 'ConstructorAttribute' field value for the code in the function to work properly.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "'UnconditionalSuppressMessageAttribute' applied here to satisfy the analyzer.")]
			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// The runtime uses this to wrap a builder that Java hands back, for example from a
			/// With* call, when no managed peer exists yet.
			/// </summary>
			protected Builder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']/constructor[@name='EventSegment.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Signature ()V selects the Java no-argument constructor.
				const string __id = "()V";
				try {
					// A non-zero handle means a Java object is already bound, for instance when
					// the runtime activates this peer for an object Java created. A second Java
					// object must not be made in that case.
					if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
						return;

					// StartCreateInstance is given the runtime type, so a managed subclass gets
					// its own Java class. SetHandle takes over the returned local reference before
					// FinishCreateInstance runs, which binds the peer to its Java object before
					// construction completes.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			/// <summary>
			/// Each cb_/n_ pair below serves Java callers of a builder method on a managed
			/// subclass. The n_* method turns its JNI arguments into managed values, calls the
			/// matching virtual Build or With* method, and returns the result through
			/// ToLocalJniHandle.
			/// </summary>
			static Delegate? cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by Build's Register attribute. It creates the delegate once and caches
			/// it in cb_build.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build!;
			}

			/// <summary>
			/// Called from Java for build(). The managed Build result goes back as a fresh local
			/// reference for Java to own.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			static Delegate? cb_withEventName_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by WithEventName's Register attribute. The delegate shape includes one
			/// extra object-reference argument for the name.
			/// </summary>
			static Delegate GetWithEventName_Ljava_lang_String_Handler ()
			{
				if (cb_withEventName_Ljava_lang_String_ == null)
					cb_withEventName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithEventName_Ljava_lang_String_);
				return cb_withEventName_Ljava_lang_String_!;
			}

			/// <summary>
			/// The Java string argument is copied into a managed string before the managed
			/// WithEventName runs.
			/// </summary>
			static IntPtr n_WithEventName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventName)
			{
				var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// DoNotTransfer is used because the argument reference belongs to the calling Java
				// frame, so the managed copy must not delete it.
				var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithEventName (eventName));
			}
#pragma warning restore 0169

			static Delegate? cb_withForwardToGrail_Z;
#pragma warning disable 0169
			/// <summary>
			/// Handler for withForwardToGrail. The delegate takes the Java boolean as a plain bool.
			/// </summary>
			static Delegate GetWithForwardToGrail_ZHandler ()
			{
				if (cb_withForwardToGrail_Z == null)
					cb_withForwardToGrail_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithForwardToGrail_Z);
				return cb_withForwardToGrail_Z!;
			}

			/// <summary>
			/// The boolean arrives by value, so unlike the string callbacks there is nothing to
			/// convert or release.
			/// </summary>
			static IntPtr n_WithForwardToGrail_Z (IntPtr jnienv, IntPtr native__this, bool forwardToGrail)
			{
				var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithForwardToGrail (forwardToGrail));
			}
#pragma warning restore 0169

			static Delegate? cb_withServerId_I;
#pragma warning disable 0169
			/// <summary>
			/// Handler for withServerId. The delegate takes the Java int as a 32-bit managed int.
			/// </summary>
			static Delegate GetWithServerId_IHandler ()
			{
				if (cb_withServerId_I == null)
					cb_withServerId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithServerId_I);
				return cb_withServerId_I!;
			}

			/// <summary>
			/// The int arrives by value and is passed to WithServerId unchanged.
			/// </summary>
			static IntPtr n_WithServerId_I (IntPtr jnienv, IntPtr native__this, int serverId)
			{
				var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithServerId (serverId));
			}
#pragma warning restore 0169

			static Delegate? cb_withSession_Lcom_prisatix_android_agent_data_Session_;
#pragma warning disable 0169
			/// <summary>
			/// Handler for withSession. Its delegate takes the session as an object reference.
			/// </summary>
			static Delegate GetWithSession_Lcom_prisatix_android_agent_data_Session_Handler ()
			{
				if (cb_withSession_Lcom_prisatix_android_agent_data_Session_ == null)
					cb_withSession_Lcom_prisatix_android_agent_data_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSession_Lcom_prisatix_android_agent_data_Session_);
				return cb_withSession_Lcom_prisatix_android_agent_data_Session_!;
			}

			static IntPtr n_WithSession_Lcom_prisatix_android_agent_data_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_session)
			{
				var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the Java session without taking ownership of the caller's reference. A
				// zero handle becomes a null session, which is passed on to WithSession.
				var session = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithSession (session));
			}
#pragma warning restore 0169

			static Delegate? cb_withUrlEncodedJsonPayload_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Handler for withUrlEncodedJsonPayload, using the same string-argument shape as
			/// withEventName.
			/// </summary>
			static Delegate GetWithUrlEncodedJsonPayload_Ljava_lang_String_Handler ()
			{
				if (cb_withUrlEncodedJsonPayload_Ljava_lang_String_ == null)
					cb_withUrlEncodedJsonPayload_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithUrlEncodedJsonPayload_Ljava_lang_String_);
				return cb_withUrlEncodedJsonPayload_Ljava_lang_String_!;
			}

			static IntPtr n_WithUrlEncodedJsonPayload_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_urlEncodedJsonPayload)
			{
				var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The payload is copied from the caller's Java string as it stands, borrowed
				// rather than owned.
				var urlEncodedJsonPayload = JNIEnv.GetString (native_urlEncodedJsonPayload, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithUrlEncodedJsonPayload (urlEncodedJsonPayload));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/prisatix/android/agent/events/eventsapi/EventSegment;", "GetBuildHandler")]
			public unsafe virtual global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment? Build ()
			{
				// Signature ()L…EventSegment;: no arguments, returning the built segment as a Java
				// object reference.
				const string __id = "build.()Lcom/prisatix/android/agent/events/eventsapi/EventSegment;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject reuses a managed peer that already exists for that Java object, or
					// creates an EventSegment wrapper. It releases the local reference, and a Java
					// null becomes null.
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']/method[@name='withEventName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withEventName", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;", "GetWithEventName_Ljava_lang_String_Handler")]
			public unsafe virtual global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder? WithEventName (global::System.String? eventName)
			{
				// Key for one java.lang.String argument, returning the Java builder.
				const string __id = "withEventName.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;";
				// The managed name is copied into a new Java string local reference before the
				// call. The finally block deletes it whether the call returns or throws.
				var native_eventName = JNIEnv.NewString (eventName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_eventName);
					// The returned reference is wrapped as a Builder peer rather than assumed to
					// be this same object, because the Java method decides what it returns.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleting the argument reference here stops repeated builder calls from
					// growing the JNI local reference table.
					JNIEnv.DeleteLocalRef (native_eventName);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']/method[@name='withForwardToGrail' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withForwardToGrail", "(Z)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;", "GetWithForwardToGrail_ZHandler")]
			public unsafe virtual global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder? WithForwardToGrail (bool forwardToGrail)
			{
				// (Z) takes a Java boolean. A primitive goes straight into the argument array, so
				// nothing needs releasing and there is no finally block.
				const string __id = "withForwardToGrail.(Z)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (forwardToGrail);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']/method[@name='withServerId' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withServerId", "(I)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;", "GetWithServerId_IHandler")]
			public unsafe virtual global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder? WithServerId (int serverId)
			{
				// (I) is a 32-bit Java int. serverId is passed unchanged, with no range check on
				// this side.
				const string __id = "withServerId.(I)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (serverId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']/method[@name='withSession' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.data.Session']]"
			[Register ("withSession", "(Lcom/prisatix/android/agent/data/Session;)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;", "GetWithSession_Lcom_prisatix_android_agent_data_Session_Handler")]
			public unsafe virtual global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder? WithSession (global::Prisatix.Xamarin.Binding.Android.Data.Session? session)
			{
				const string __id = "withSession.(Lcom/prisatix/android/agent/data/Session;)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null session is sent as a zero handle, which Java receives as null.
					// Otherwise the session peer's existing handle is borrowed for the call, with
					// no new reference created.
					__args [0] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// KeepAlive holds the managed session until the JNI call has returned. Without
					// it, the collector could finalize the session and release a handle that Java
					// is still using.
					global::System.GC.KeepAlive (session);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi']/class[@name='EventSegment.Builder']/method[@name='withUrlEncodedJsonPayload' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withUrlEncodedJsonPayload", "(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;", "GetWithUrlEncodedJsonPayload_Ljava_lang_String_Handler")]
			public unsafe virtual global::Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder? WithUrlEncodedJsonPayload (global::System.String? urlEncodedJsonPayload)
			{
				const string __id = "withUrlEncodedJsonPayload.(Ljava/lang/String;)Lcom/prisatix/android/agent/events/eventsapi/EventSegment$Builder;";
				// Same string handling as WithEventName: a Java string local reference is created
				// here and deleted in the finally block.
				var native_urlEncodedJsonPayload = JNIEnv.NewString (urlEncodedJsonPayload);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_urlEncodedJsonPayload);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_urlEncodedJsonPayload);
				}
			}
		}
	}
}
