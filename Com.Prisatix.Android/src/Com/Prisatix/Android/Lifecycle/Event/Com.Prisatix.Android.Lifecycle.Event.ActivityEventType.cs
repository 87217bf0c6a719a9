/*
 * Managed view of a Java enum of activity event kinds, with three named constants plus the enum's
 * standard valueOf and values methods. Each constant property reads the matching Java static field
 * through _members on every access and wraps the returned reference. The class is sealed and its
 * constructor is internal, so values only come from Java. ValueOf and Values call the enum's
 * static Java methods and turn their results into managed wrappers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Event {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='ActivityEventType']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/event/ActivityEventType", DoNotGenerateAcw=true)]
	public sealed class ActivityEventType : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='ActivityEventType']/field[@name='ON_CREATE']"
		[Register ("ON_CREATE")]
		public static global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType OnCreate {
			get {
				// The id is the field name plus its JNI type descriptor, the key _members uses to
				// find the static field.
				const string __id = "ON_CREATE.Lcom/prisatix/android/lifecycle/event/ActivityEventType;";

				// Nothing is cached on the managed side: each get does a JNI static-field read,
				// and the wrapper takes over the returned local reference through
				// TransferLocalRef.
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='ActivityEventType']/field[@name='ON_RESUME']"
		[Register ("ON_RESUME")]
		public static global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType OnResume {
			get {
				// Same lookup as OnCreate, for the ON_RESUME field.
				const string __id = "ON_RESUME.Lcom/prisatix/android/lifecycle/event/ActivityEventType;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='ActivityEventType']/field[@name='ON_START']"
		[Register ("ON_START")]
		public static global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType OnStart {
			get {
				// Same lookup as OnCreate, for the ON_START field.
				const string __id = "ON_START.Lcom/prisatix/android/lifecycle/event/ActivityEventType;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Java class handle for the enum, exposed inside the assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Internal, so only the binding layer wraps Java constants; C# code cannot create new
		/// values of this enum.
		/// </summary>
		internal ActivityEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Class, field and method cache for the enum, used by every constant property and by both
		/// static methods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/event/ActivityEventType", typeof (ActivityEventType));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='ActivityEventType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/prisatix/android/lifecycle/event/ActivityEventType;", "")]
		public static unsafe global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType? ValueOf (string? name)
		{
			// Follows Java Enum.valueOf: the name must match a constant exactly, for example
			// "ON_START". An unknown name raises IllegalArgumentException and a null name raises
			// NullPointerException, both surfacing as Java exceptions in managed code.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Static call, so no instance is involved; the result is a local reference to the
				// matching constant.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/prisatix/android/lifecycle/event/ActivityEventType;", __args);
				// GetObject turns IntPtr.Zero into null, which is why the return type is nullable.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.event']/class[@name='ActivityEventType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/prisatix/android/lifecycle/event/ActivityEventType;", "")]
		public static unsafe  global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType [] Values ()
		{
			// values() gives back a new Java array on each call, so changing the returned array
			// cannot affect the enum.
			const string __id = "values.()[Lcom/prisatix/android/lifecycle/event/ActivityEventType;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray copies the Java array into a managed array of wrappers in the Java
			// declaration order, then frees the local reference.
			return (global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Prisatix.Android.Lifecycle.Event.ActivityEventType));
		}

	}
}
