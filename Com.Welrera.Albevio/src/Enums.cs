/*
 * Managed bindings for three Java types: two Java enums, exposed as sealed classes, and a data
 * class that holds a list of integer colors, an integer and a badge style. Each class has one
 * static JniPeerMembers, _members, and every member goes through it to find a Java field, method
 * or constructor by its JNI name and signature. Outgoing managed values become JNI handles or
 * local references held in a stack-allocated argument array. Local references the code creates
 * itself are deleted in finally blocks. Returned references are wrapped with TransferLocalRef, so
 * the wrapper owns the reference and no second delete is needed.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Welrera.Albevio {

	// Metadata.xml XPath enum reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupListOrientation']"
	[Register ("com/welrera/albevio/StoryGroupListOrientation", DoNotGenerateAcw=true)]
	public sealed class StoryGroupListOrientation : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupListOrientation']/field[@name='Horizontal']"
		[Register ("Horizontal")]
		public static StoryGroupListOrientation Horizontal {
			// Nothing is cached here: each read asks Java for the static field again, using a
			// "name.signature" key. The signature must match the Java field's type exactly, or the
			// lookup fails at run time.
			get {
				// TransferLocalRef gives the local reference from GetObjectValue to the returned
				// wrapper, so the getter does not delete it itself.
				return global::Java.Lang.Object.GetObject<StoryGroupListOrientation> (_members.StaticFields.GetObjectValue ("Horizontal.Lcom/welrera/albevio/StoryGroupListOrientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupListOrientation']/field[@name='Vertical']"
		[Register ("Vertical")]
		public static StoryGroupListOrientation Vertical {
			get {
				// Same pattern as Horizontal; only the field name in the key differs.
				return global::Java.Lang.Object.GetObject<StoryGroupListOrientation> (_members.StaticFields.GetObjectValue ("Vertical.Lcom/welrera/albevio/StoryGroupListOrientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Raw JNI class handle for this Java class, resolved through _members; it is internal, so
		/// only code in this assembly can use it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this type's member table, so inherited calls find
		/// members on this Java class and not on the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this binding's Java class handle to the base class. It comes from the same
		/// _members as class_ref, so the two always agree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type that _members was built with, which is this class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer tells the base constructor whether the
		/// wrapper takes over that reference or leaves it with the caller.
		/// </summary>
		internal StoryGroupListOrientation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupListOrientation']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/welrera/albevio/StoryGroupListOrientation;", "")]
		public static unsafe global::Com.Welrera.Albevio.StoryGroupListOrientation ValueOf (string p0)
		{
			// Turns the managed name into a new Java string local reference. The finally block
			// deletes it even when the call throws, for example when Java's enum valueOf rejects a
			// name that matches no constant.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// One argument slot on the stack, with no heap allocation; it only needs to live
				// for the synchronous call below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The key picks the static valueOf overload that takes one String and returns this
				// enum type.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/welrera/albevio/StoryGroupListOrientation;", __args);
				// The returned reference goes to the wrapper with TransferLocalRef, so only the
				// argument string needs manual cleanup.
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupListOrientation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupListOrientation']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/welrera/albevio/StoryGroupListOrientation;", "")]
		public static unsafe global::Com.Welrera.Albevio.StoryGroupListOrientation[] Values ()
		{
			// Calls Java's values() with no arguments (null array). GetArray turns the returned
			// Java array into a managed array of this wrapper type and takes the array's local
			// reference. Elements follow the Java declaration order of the constants.
			return (global::Com.Welrera.Albevio.StoryGroupListOrientation[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/welrera/albevio/StoryGroupListOrientation;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Welrera.Albevio.StoryGroupListOrientation));
		}
		/// <summary>
		/// Built once when the type initializes. Every field, method and class handle above depends
		/// on it, so the JNI class name here must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/StoryGroupListOrientation", typeof (StoryGroupListOrientation));
	}

	// Metadata.xml XPath enum reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupSize']"
	[Register ("com/welrera/albevio/StoryGroupSize", DoNotGenerateAcw=true)]
	public sealed class StoryGroupSize : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupSize']/field[@name='Custom']"
		[Register ("Custom")]
		public static StoryGroupSize Custom {
			get {
				// Reads the static Java field anew each time, like the other constants; the
				// wrapper takes over the local reference.
				return global::Java.Lang.Object.GetObject<StoryGroupSize> (_members.StaticFields.GetObjectValue ("Custom.Lcom/welrera/albevio/StoryGroupSize;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupSize']/field[@name='Large']"
		[Register ("Large")]
		public static StoryGroupSize Large {
			get {
				// Same lookup with the Large field key.
				return global::Java.Lang.Object.GetObject<StoryGroupSize> (_members.StaticFields.GetObjectValue ("Large.Lcom/welrera/albevio/StoryGroupSize;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupSize']/field[@name='Small']"
		[Register ("Small")]
		public static StoryGroupSize Small {
			get {
				// Same lookup with the Small field key.
				return global::Java.Lang.Object.GetObject<StoryGroupSize> (_members.StaticFields.GetObjectValue ("Small.Lcom/welrera/albevio/StoryGroupSize;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// JNI class handle for this enum's Java class, from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets inherited base-class code use this enum's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle reported to the base class, the same one class_ref returns.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type reported to the base class, taken from _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides who owns it.
		/// </summary>
		internal StoryGroupSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupSize']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/welrera/albevio/StoryGroupSize;", "")]
		public static unsafe global::Com.Welrera.Albevio.StoryGroupSize ValueOf (string p0)
		{
			// The Java string made from p0 is a local reference that this method owns, and the
			// finally block releases it on success and on failure.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Static valueOf taking a String; an unknown name makes Java throw, and that
				// exception leaves this method only after the finally block runs.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/welrera/albevio/StoryGroupSize;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupSize> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupSize']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/welrera/albevio/StoryGroupSize;", "")]
		public static unsafe global::Com.Welrera.Albevio.StoryGroupSize[] Values ()
		{
			// Converts the array from Java's values() into a managed array, with the constants in
			// the order Java declares them.
			return (global::Com.Welrera.Albevio.StoryGroupSize[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/welrera/albevio/StoryGroupSize;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Welrera.Albevio.StoryGroupSize));
		}
		/// <summary>
		/// Shared member table for StoryGroupSize, created once; its class name must match the Java
		/// class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/StoryGroupSize", typeof (StoryGroupSize));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']"
	[Register ("com/welrera/albevio/StoryGroupStyle", DoNotGenerateAcw=true)]
	public sealed class StoryGroupStyle : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for the Java data class, resolved through _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's member table, so inherited calls resolve on this Java
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle reported to the base class; it is the same value as class_ref.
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
		/// Wraps an already existing Java object; used when Java returns one of these objects, as
		/// Copy does.
		/// </summary>
		internal StoryGroupStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/constructor[@name='StoryGroupStyle' and count(parameter)=3 and parameter[1][@type='java.util.List&lt;java.lang.Integer&gt;'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='com.welrera.albevio.StoryGroupBadgeStyle']]"
		[Register (".ctor", "(Ljava/util/List;Ljava/lang/Integer;Lcom/welrera/albevio/StoryGroupBadgeStyle;)V", "")]
		public unsafe StoryGroupStyle (global::System.Collections.Generic.IList<global::Java.Lang.Integer> borderUnseenColors, global::Java.Lang.Integer textUnseenColor, global::Com.Welrera.Albevio.StoryGroupBadgeStyle badge) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor left Handle at zero. If a Java peer is already attached by the
			// time this line runs, no second Java object is created.
			if (Handle != IntPtr.Zero) return;
			// Converts the managed list into a Java list local reference that this method owns, so
			// it must be deleted in finally.
			IntPtr native_borderUnseenColors = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (borderUnseenColors);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_borderUnseenColors);
				// A null argument is passed to Java as a zero handle. The cast to Java.Lang.Object
				// only picks which Handle property is read.
				__args [1] = new JniArgumentValue (textUnseenColor == null ? IntPtr.Zero : ((global::Java.Lang.Object) textUnseenColor).Handle);
				__args [2] = new JniArgumentValue (badge == null ? IntPtr.Zero : badge.Handle);
				// Two-phase construction: StartCreateInstance returns the new Java reference,
				// SetHandle attaches it to this wrapper, and only then does FinishCreateInstance
				// run with the same arguments. Swapping these steps would call Finish on a wrapper
				// that has no handle.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Ljava/lang/Integer;Lcom/welrera/albevio/StoryGroupBadgeStyle;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Ljava/lang/Integer;Lcom/welrera/albevio/StoryGroupBadgeStyle;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_borderUnseenColors);
				// Keeps the managed arguments reachable until the Java call has returned, so their
				// finalizers cannot release handles that Java is still using.
				GC.KeepAlive (borderUnseenColors);
				GC.KeepAlive (textUnseenColor);
				GC.KeepAlive (badge);
			}
		}

		/// <summary>
		/// Calls getBadge nonvirtually on this object; the wrapper takes the returned local
		/// reference.
		/// </summary>
		public unsafe global::Com.Welrera.Albevio.StoryGroupBadgeStyle Badge {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/method[@name='getBadge' and count(parameter)=0]"
			[Register ("getBadge", "()Lcom/welrera/albevio/StoryGroupBadgeStyle;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupBadgeStyle> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getBadge.()Lcom/welrera/albevio/StoryGroupBadgeStyle;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Gives the Java list from getBorderUnseenColors back as an IList of boxed Java Integer
		/// values.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<global::Java.Lang.Integer> BorderUnseenColors {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/method[@name='getBorderUnseenColors' and count(parameter)=0]"
			[Register ("getBorderUnseenColors", "()Ljava/util/List;", "")]
			get {
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer>.FromJniHandle (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getBorderUnseenColors.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The value is a boxed Java Integer, so the property type allows a missing value, in line
		/// with the constructor's null handling.
		/// </summary>
		public unsafe global::Java.Lang.Integer TextUnseenColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/method[@name='getTextUnseenColor' and count(parameter)=0]"
			[Register ("getTextUnseenColor", "()Ljava/lang/Integer;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getTextUnseenColor.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Ljava/util/List;", "")]
		public unsafe global::System.Collections.Generic.IList<global::Java.Lang.Integer> Component1 ()
		{
			// component1 gives the first constructor value, the border colors list, in the same
			// form as BorderUnseenColors.
			return global::Android.Runtime.JavaList<global::Java.Lang.Integer>.FromJniHandle (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("component1.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/method[@name='component2' and count(parameter)=0]"
		[Register ("component2", "()Ljava/lang/Integer;", "")]
		public unsafe global::Java.Lang.Integer Component2 ()
		{
			// component2 gives the second constructor value, the boxed text color.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("component2.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/method[@name='component3' and count(parameter)=0]"
		[Register ("component3", "()Lcom/welrera/albevio/StoryGroupBadgeStyle;", "")]
		public unsafe global::Com.Welrera.Albevio.StoryGroupBadgeStyle Component3 ()
		{
			// component3 gives the third constructor value, the badge style.
			return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupBadgeStyle> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("component3.()Lcom/welrera/albevio/StoryGroupBadgeStyle;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryGroupStyle']/method[@name='copy' and count(parameter)=3 and parameter[1][@type='java.util.List&lt;java.lang.Integer&gt;'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='com.welrera.albevio.StoryGroupBadgeStyle']]"
		[Register ("copy", "(Ljava/util/List;Ljava/lang/Integer;Lcom/welrera/albevio/StoryGroupBadgeStyle;)Lcom/welrera/albevio/StoryGroupStyle;", "")]
		public unsafe global::Com.Welrera.Albevio.StoryGroupStyle Copy (global::System.Collections.Generic.IList<global::Java.Lang.Integer> borderUnseenColors, global::Java.Lang.Integer p1, global::Com.Welrera.Albevio.StoryGroupBadgeStyle badge)
		{
			// Copy passes all three values to Java's copy and wraps the new StoryGroupStyle it
			// returns. p1 is the text color slot, the second argument. The list is converted, and
			// later freed, just as in the constructor.
			IntPtr native_borderUnseenColors = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (borderUnseenColors);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_borderUnseenColors);
				// A null p1 or badge reaches Java as a zero handle.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (badge == null ? IntPtr.Zero : badge.Handle);
				// Called nonvirtually on this instance; the returned local reference is given to
				// the new wrapper.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("copy.(Ljava/util/List;Ljava/lang/Integer;Lcom/welrera/albevio/StoryGroupBadgeStyle;)Lcom/welrera/albevio/StoryGroupStyle;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryGroupStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_borderUnseenColors);
				// Keeps the managed arguments alive until copy has returned and the list reference
				// has been deleted.
				GC.KeepAlive (borderUnseenColors);
				GC.KeepAlive (p1);
				GC.KeepAlive (badge);
			}
		}
		/// <summary>
		/// Shared member table for StoryGroupStyle; the constructor, getters, component methods and
		/// Copy all resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/StoryGroupStyle", typeof (StoryGroupStyle));
	}
}
