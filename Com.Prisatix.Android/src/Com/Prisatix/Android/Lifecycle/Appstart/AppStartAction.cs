/*
 * Gives C# code access to a Java class and its nested builder through JNI, with calls running both
 * ways. The property getters and builder methods call into Java. Each looks up a "name.signature"
 * key in a static peer-members table, invokes the Java method and wraps the returned local
 * reference as a managed object. The static n_ methods run the other way: when Java calls a member
 * that a managed subclass overrides, they recover the managed object from the raw handle, call the
 * C# member and return a fresh local reference. Callers obtain an AppStartAction by creating a
 * Builder, chaining its With... calls and finally calling Build.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Appstart
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/appstart/AppStartAction", DoNotGenerateAcw=true)]
	public class AppStartAction : global::Java.Lang.Object
	{
		/// <summary>
		/// Cached delegate for the getEndPoint callback. It stays null until GetGetEndPointHandler
		/// first runs, and after that the same delegate is returned on every call.
		/// </summary>
		static Delegate cb_getEndPoint;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on EndPoint's getter names this method. The runtime looks it up
		/// by that name when a managed subclass overrides EndPoint, so renaming it breaks the link
		/// between the Java method and the override.
		/// </summary>
		static Delegate GetGetEndPointHandler ()
		{
			if (cb_getEndPoint == null)
				cb_getEndPoint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEndPoint);
			return cb_getEndPoint;
		}

		/// <summary>
		/// Runs when Java calls getEndPoint on an object whose managed class overrides EndPoint.
		/// Control flows Java → this method → the virtual C# property → back to Java as a raw
		/// reference.
		/// </summary>
		static IntPtr n_GetEndPoint (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the this-handle belongs to the Java caller, so the
			// wrapper must not release it. The trailing ! asserts that a managed peer exists for
			// that handle.
			global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle makes a new local reference for Java to receive. A null property
			// value becomes IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.EndPoint);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same lazy cache as cb_getEndPoint, here for getName.
		/// </summary>
		static Delegate cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		/// <summary>
		/// Java-to-C# entry for getName. It returns a Java string built from the managed Name.
		/// </summary>
		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a java.lang.String local reference from the managed string, and a
			// null Name yields IntPtr.Zero. The reference is returned to Java rather than deleted
			// here, because the caller needs it.
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazy delegate cache for the getParentAction callback.
		/// </summary>
		static Delegate cb_getParentAction;
#pragma warning disable 0169
		static Delegate GetGetParentActionHandler ()
		{
			if (cb_getParentAction == null)
				cb_getParentAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetParentAction);
			return cb_getParentAction;
		}

		/// <summary>
		/// Java-to-C# entry for getParentAction. It hands back the managed IUserAction's Java
		/// reference.
		/// </summary>
		static IntPtr n_GetParentAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null ParentAction becomes a zero handle, so Java receives null instead of an
			// error.
			return JNIEnv.ToLocalJniHandle (__this.ParentAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazy delegate cache for the getPlaceholderSegment callback.
		/// </summary>
		static Delegate cb_getPlaceholderSegment;
#pragma warning disable 0169
		static Delegate GetGetPlaceholderSegmentHandler ()
		{
			if (cb_getPlaceholderSegment == null)
				cb_getPlaceholderSegment = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPlaceholderSegment);
			return cb_getPlaceholderSegment;
		}

		/// <summary>
		/// Java-to-C# entry for getPlaceholderSegment. It follows the same pattern as
		/// n_GetEndPoint.
		/// </summary>
		static IntPtr n_GetPlaceholderSegment (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.PlaceholderSegment);
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazy delegate cache for the getStartPoint callback.
		/// </summary>
		static Delegate cb_getStartPoint;
#pragma warning disable 0169
		static Delegate GetGetStartPointHandler ()
		{
			if (cb_getStartPoint == null)
				cb_getStartPoint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetStartPoint);
			return cb_getStartPoint;
		}

		/// <summary>
		/// Java-to-C# entry for getStartPoint. Apart from the property it reads, it matches
		/// n_GetEndPoint.
		/// </summary>
		static IntPtr n_GetStartPoint (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.StartPoint);
		}
#pragma warning restore 0169

		/// <summary>
		/// The table that ties the JNI class name (slash-separated) to this managed type. Every
		/// instance call below resolves its method ID through it, so a wrong name here makes every
		/// member fail at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/appstart/AppStartAction", typeof (global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction));
		/// <summary>
		/// Hides the base class_ref with this class's own Java class handle, which is taken from
		/// the same members table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base Java.Lang.Object at this class's table, so that lookups made by the
			// base use this Java class and not java.lang.Object.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports this binding's Java class handle to the base class. It comes from the same
			// table as class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type registered in _members, which is AppStartAction itself and
			// not any subclass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument decides whether the wrapper takes
		/// over the reference it is given. No public constructor exists, so outside code gets
		/// instances from Builder.Build.
		/// </summary>
		protected AppStartAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction']/method[@name='getEndPoint' and count(parameter)=0]"
		public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? EndPoint {
			// Binds this getter to the Java method name and JNI signature. It also names the
			// handler the runtime uses when a subclass overrides the property.
			[global::Android.Runtime.Register ("getEndPoint", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetEndPointHandler")]
			get {
				// The key has the form method name, a dot, then the JNI signature. The table uses
				// it to resolve and cache the method ID, so it must match the Java method exactly.
				const string __id = "getEndPoint.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
				// A virtual invoke, so a Java-side override of getEndPoint runs too. Passing null
				// for the argument pointer suits a method with no parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives the wrapper ownership of the returned local reference. A
				// null Java result produces a null property value.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction']/method[@name='getName' and count(parameter)=0]"
		public virtual unsafe string? Name {
			// Binds the getter to Java's getName with a String return.
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a managed string and, because of
				// TransferLocalRef, releases the local reference. A Java null gives a C# null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction']/method[@name='getParentAction' and count(parameter)=0]"
		public virtual unsafe global::Com.Prisatix.Android.Useraction.IUserAction? ParentAction {
			[global::Android.Runtime.Register ("getParentAction", "()Lcom/prisatix/android/useraction/UserAction;", "GetGetParentActionHandler")]
			get {
				const string __id = "getParentAction.()Lcom/prisatix/android/useraction/UserAction;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is requested as the IUserAction interface, so a Java object of any
				// class implementing UserAction can come back as a wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction']/method[@name='getPlaceholderSegment' and count(parameter)=0]"
		public virtual unsafe global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment? PlaceholderSegment {
			[global::Android.Runtime.Register ("getPlaceholderSegment", "()Lcom/prisatix/android/useraction/AppStartPlaceholderSegment;", "GetGetPlaceholderSegmentHandler")]
			get {
				const string __id = "getPlaceholderSegment.()Lcom/prisatix/android/useraction/AppStartPlaceholderSegment;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned segment and takes ownership of its local reference. Java null
				// maps to null.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction']/method[@name='getStartPoint' and count(parameter)=0]"
		public virtual unsafe global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? StartPoint {
			[global::Android.Runtime.Register ("getStartPoint", "()Lcom/prisatix/android/agent/measurement/MeasurementPoint;", "GetGetStartPointHandler")]
			get {
				const string __id = "getStartPoint.()Lcom/prisatix/android/agent/measurement/MeasurementPoint;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Same pattern as EndPoint: a virtual call, then a wrapper that owns the returned
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']"
		[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/appstart/AppStartAction$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object
		{
			/// <summary>
			/// Cached delegate for the build callback. It is created on first use by
			/// GetBuildHandler.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Runs when Java calls build on a Builder whose managed subclass overrides Build. The
			/// managed result goes back to Java as a new local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazy delegate cache for withEndPoint. Its name includes the parameter's JNI type.
			/// </summary>
			static Delegate cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
			static Delegate GetWithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
			{
				if (cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
					cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
				return cb_withEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
			}

			/// <summary>
			/// Java-to-C# entry for withEndPoint. It converts the raw argument to a managed
			/// MeasurementPoint before calling the virtual method.
			/// </summary>
			static IntPtr n_WithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_endPoint)
			{
				global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// DoNotTransfer leaves the argument reference owned by the Java caller. A zero
				// handle produces null, which WithEndPoint then receives.
				global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? endPoint = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_endPoint, JniHandleOwnership.DoNotTransfer);
				// Whatever Builder the override returns is sent back. It may or may not be the
				// same object.
				return JNIEnv.ToLocalJniHandle (__this.WithEndPoint (endPoint));
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazy delegate cache for withName.
			/// </summary>
			static Delegate cb_withName_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithName_Ljava_lang_String_Handler ()
			{
				if (cb_withName_Ljava_lang_String_ == null)
					cb_withName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithName_Ljava_lang_String_);
				return cb_withName_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-to-C# entry for withName.
			/// </summary>
			static IntPtr n_WithName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
			{
				global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java string without releasing the caller's reference. A Java null
				// becomes a C# null.
				string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithName (name));
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazy delegate cache for withParentAction.
			/// </summary>
			static Delegate cb_withParentAction_Lcom_prisatix_android_useraction_UserAction_;
#pragma warning disable 0169
			static Delegate GetWithParentAction_Lcom_prisatix_android_useraction_UserAction_Handler ()
			{
				if (cb_withParentAction_Lcom_prisatix_android_useraction_UserAction_ == null)
					cb_withParentAction_Lcom_prisatix_android_useraction_UserAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithParentAction_Lcom_prisatix_android_useraction_UserAction_);
				return cb_withParentAction_Lcom_prisatix_android_useraction_UserAction_;
			}

			/// <summary>
			/// Java-to-C# entry for withParentAction. The argument is wrapped as the IUserAction
			/// interface.
			/// </summary>
			static IntPtr n_WithParentAction_Lcom_prisatix_android_useraction_UserAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_parentAction)
			{
				global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Any Java object implementing UserAction can arrive here, and the wrapper may be
				// an interface-invoker rather than a concrete class.
				global::Com.Prisatix.Android.Useraction.IUserAction? parentAction = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (native_parentAction, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithParentAction (parentAction));
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazy delegate cache for withPlaceholderSegment.
			/// </summary>
			static Delegate cb_withPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_;
#pragma warning disable 0169
			/// <summary>
			/// Carries Obsolete like the public WithPlaceholderSegment it serves, because it calls
			/// that member.
			/// </summary>
			[global::System.ObsoleteAttribute()]
			static Delegate GetWithPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_Handler ()
			{
				if (cb_withPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ == null)
					cb_withPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_);
				return cb_withPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_;
			}

			/// <summary>
			/// Java-to-C# entry for the obsolete withPlaceholderSegment. Otherwise it matches the
			/// other single-argument callbacks.
			/// </summary>
			[global::System.ObsoleteAttribute()]
			static IntPtr n_WithPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_placeholderSegment)
			{
				global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment? placeholderSegment = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment> (native_placeholderSegment, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithPlaceholderSegment (placeholderSegment));
			}
#pragma warning restore 0169

			/// <summary>
			/// Lazy delegate cache for withStartPoint.
			/// </summary>
			static Delegate cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
			static Delegate GetWithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
			{
				if (cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
					cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
				return cb_withStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
			}

			/// <summary>
			/// Java-to-C# entry for withStartPoint. It mirrors n_WithEndPoint.
			/// </summary>
			static IntPtr n_WithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_startPoint)
			{
				global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startPoint = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_startPoint, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithStartPoint (startPoint));
			}
#pragma warning restore 0169

			/// <summary>
			/// The Builder has its own members table. The $ in the name is the JNI spelling of the
			/// nested Java class, so builder methods are resolved on that class and not on
			/// AppStartAction.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/appstart/AppStartAction$Builder", typeof (global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder));
			/// <summary>
			/// Hides the base class_ref with the nested Java class's handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Directs base-class lookups to the Builder's table.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// The nested Java class handle, from the Builder's table.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// The managed Builder type registered in _members.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Builder object without running the Java constructor.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']/constructor[@name='AppStartAction.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already set when this managed object is being attached to a Java
				// Builder that already exists. Returning early keeps a second Java instance from
				// being created.
				if (Handle != IntPtr.Zero)
					return;

				// The key for a no-argument constructor is just its JNI signature.
				const string __id = "()V";
				// Passing GetType() lets a managed subclass get its own Java class allocated in
				// place of the plain Builder. The Java constructor does not run yet.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// The handle is attached before the Java constructor runs, so any callback Java
				// makes during construction can already find this managed object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the instance already allocated. The two
				// calls must stay in this order, with SetHandle between them.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lcom/prisatix/android/lifecycle/appstart/AppStartAction;", "GetBuildHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction Build ()
			{
				// Key for the Java build method, which returns the outer AppStartAction class.
				const string __id = "build.()Lcom/prisatix/android/lifecycle/appstart/AppStartAction;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The ! asserts that Java's build returns non-null. The result is the only public
				// way to get an AppStartAction.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']/method[@name='withEndPoint' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
			[global::Android.Runtime.Register ("withEndPoint", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;", "GetWithEndPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder? WithEndPoint (global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? endPoint)
			{
				// Every With... method follows one pattern: pack one argument, call virtually,
				// wrap the returned Builder, then keep the argument alive.
				const string __id = "withEndPoint.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;";
				try {
					// One stack slot is enough, since the method takes a single object argument.
					// The memory is freed automatically when the method returns.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null endPoint is passed as IntPtr.Zero, so Java receives null. Otherwise
					// the wrapper's existing handle is passed without making a new reference.
					__args [0] = new JniArgumentValue ((endPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) endPoint).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The returned Builder reference is wrapped and owned by the wrapper. Chained
					// calls depend on this value, and it is null if Java returns null.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only the raw handle was passed to Java. KeepAlive keeps the managed wrapper,
					// and with it the handle, from being collected until the call has finished.
					GC.KeepAlive (endPoint);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']/method[@name='withName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("withName", "(Ljava/lang/String;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;", "GetWithName_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder? WithName (string? name)
			{
				// The key for withName, whose single parameter is a java.lang.String.
				const string __id = "withName.(Ljava/lang/String;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;";
				// The managed string is copied into a new Java local reference for the call. Null
				// yields IntPtr.Zero.
				var native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The temporary Java string is deleted even if the call throws. Otherwise each
					// call would leave a local reference behind until the thread returns to Java.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']/method[@name='withParentAction' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.useraction.UserAction']]"
			[global::Android.Runtime.Register ("withParentAction", "(Lcom/prisatix/android/useraction/UserAction;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;", "GetWithParentAction_Lcom_prisatix_android_useraction_UserAction_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder? WithParentAction (global::Com.Prisatix.Android.Useraction.IUserAction? parentAction)
			{
				// The key for withParentAction, whose parameter is the UserAction interface type.
				const string __id = "withParentAction.(Lcom/prisatix/android/useraction/UserAction;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The cast requires the IUserAction implementation to derive from
					// Java.Lang.Object. Any other implementation throws InvalidCastException here,
					// before Java is called.
					__args [0] = new JniArgumentValue ((parentAction == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parentAction).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the parent action's wrapper alive while Java holds only its raw
					// handle.
					GC.KeepAlive (parentAction);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']/method[@name='withPlaceholderSegment' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.useraction.AppStartPlaceholderSegment']]"
			[global::Android.Runtime.Register ("withPlaceholderSegment", "(Lcom/prisatix/android/useraction/AppStartPlaceholderSegment;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;", "GetWithPlaceholderSegment_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_Handler")]
			[global::System.ObsoleteAttribute ("deprecated")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder? WithPlaceholderSegment (global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment? placeholderSegment)
			{
				// Marked obsolete with the message "deprecated", so callers get a compiler
				// warning. It still forwards to Java's withPlaceholderSegment in the same way as
				// the other With... methods.
				const string __id = "withPlaceholderSegment.(Lcom/prisatix/android/useraction/AppStartPlaceholderSegment;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null segment is sent as a Java null.
					__args [0] = new JniArgumentValue ((placeholderSegment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) placeholderSegment).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the segment wrapper alive until the Java call returns.
					GC.KeepAlive (placeholderSegment);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='AppStartAction.Builder']/method[@name='withStartPoint' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
			[global::Android.Runtime.Register ("withStartPoint", "(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;", "GetWithStartPoint_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder? WithStartPoint (global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startPoint)
			{
				// The key for withStartPoint. Its signature matches withEndPoint apart from the
				// name.
				const string __id = "withStartPoint.(Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/lifecycle/appstart/AppStartAction$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// As in WithEndPoint, null maps to IntPtr.Zero and a non-null point passes its
					// existing handle.
					__args [0] = new JniArgumentValue ((startPoint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) startPoint).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the start point's wrapper alive for the length of the Java call.
					GC.KeepAlive (startPoint);
				}
			}

		}
	}
}
