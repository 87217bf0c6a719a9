/*
 * Wraps the Java class com/welrera/albevio/StoryImageQuizComponent, a StoryComponent built from an
 * id, a title, a list of option strings, a nullable right-answer index, a primitive
 * selected-option index and a custom payload string. The public constructor and Copy marshal these
 * six values into JNI arguments the same way; the constructor then creates the Java object, while
 * Copy lets Java's copy method build one. Property getters and component1 to component6 read
 * values back through non-virtual calls on the shared _members table. Local references made for
 * arguments are deleted in finally blocks, and the wrappers whose handles are passed are kept
 * alive until the call returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Welrera.Albevio;
namespace Com.Welrera.Albevio {
	[global::Android.Runtime.Register ("com/welrera/albevio/StoryImageQuizComponent", DoNotGenerateAcw=true)]
	public sealed class StoryImageQuizComponent : global::Com.Welrera.Albevio.StoryComponent {
		/// <summary>
		/// JNI class handle from _members, shared by all members of this type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		/// <summary>
		/// Wraps an existing Java instance, such as the one Copy returns, without running a Java
		/// constructor.
		/// </summary>
		internal StoryImageQuizComponent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/welrera/albevio/StoryImageQuizComponent", typeof (StoryImageQuizComponent));

		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/List;Ljava/lang/Integer;ILjava/lang/String;)V", "")]
		public unsafe StoryImageQuizComponent (string id, string title, global::System.Collections.Generic.IList<string> options, global::Java.Lang.Integer rightAnswerIndex, int selectedOptionIndex, string customPayload) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists and is only being bound,
			// so no second one is constructed.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_id = JNIEnv.NewString (id);
			IntPtr native_title = JNIEnv.NewString (title);
			// Converts the managed list into a Java list and returns a local reference to it,
			// which this constructor must delete afterwards.
			IntPtr native_options = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (options);
			IntPtr native_customPayload = JNIEnv.NewString (customPayload);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_id);
				__args [1] = new JniArgumentValue (native_title);
				__args [2] = new JniArgumentValue (native_options);
				// rightAnswerIndex is a boxed Java Integer and may be null, which is sent as a
				// zero handle, while selectedOptionIndex below is a plain int and always carries a
				// number. Example: rightAnswerIndex null and selectedOptionIndex 2 reach Java as a
				// null Integer and the int 2.
				__args [3] = new JniArgumentValue (rightAnswerIndex == null ? IntPtr.Zero : ((global::Java.Lang.Object) rightAnswerIndex).Handle);
				__args [4] = new JniArgumentValue (selectedOptionIndex);
				__args [5] = new JniArgumentValue (native_customPayload);
				// The signature must list the six parameter types in exactly this order for JNI to
				// find the matching constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/util/List;Ljava/lang/Integer;ILjava/lang/String;)V", GetType (), __args);
				// Binding the handle before FinishCreateInstance registers the managed peer before
				// the Java constructor completes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/util/List;Ljava/lang/Integer;ILjava/lang/String;)V", this, __args);
			} finally {
				// All four local references are released whether the constructor succeeded or
				// threw.
				JNIEnv.DeleteLocalRef (native_id);
				JNIEnv.DeleteLocalRef (native_title);
				JNIEnv.DeleteLocalRef (native_options);
				JNIEnv.DeleteLocalRef (native_customPayload);
				// options and rightAnswerIndex are managed objects whose data or handle went to
				// Java, so they stay reachable until the call has returned.
				global::System.GC.KeepAlive (options);
				global::System.GC.KeepAlive (rightAnswerIndex);
			}
		}

		/// <summary>
		/// GetString turns a null Java string into null here.
		/// </summary>
		public unsafe string CustomPayload {
			[Register ("getCustomPayload", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCustomPayload.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::System.Collections.Generic.IList<string> Options {
			[Register ("getOptions", "()Ljava/util/List;", "")]
			get {
				const string __id = "getOptions.()Ljava/util/List;";
				// FromJniHandle wraps the returned java.util.List as a JavaList<string> and takes
				// over its local reference.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Java.Lang.Integer RightAnswerIndex {
			[Register ("getRightAnswerIndex", "()Ljava/lang/Integer;", "")]
			get {
				const string __id = "getRightAnswerIndex.()Ljava/lang/Integer;";
				// GetObject turns a null Java reference into null, so check the result before
				// calling IntValue on it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe int SelectedOptionIndex {
			[Register ("getSelectedOptionIndex", "()I", "")]
			get {
				const string __id = "getSelectedOptionIndex.()I";
				// A primitive int comes straight back from JNI, leaving no reference to release.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
		}

		public unsafe string Title {
			[Register ("getTitle", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getTitle.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The return types of component1 to component6 follow the constructor's parameter order:
		/// String, String, List, Integer, int, String.
		/// </summary>
		[Register ("component1", "()Ljava/lang/String;", "")]
		public unsafe string Component1 ()
		{
			const string __id = "component1.()Ljava/lang/String;";
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("component2", "()Ljava/lang/String;", "")]
		public unsafe string Component2 ()
		{
			const string __id = "component2.()Ljava/lang/String;";
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("component3", "()Ljava/util/List;", "")]
		public unsafe global::System.Collections.Generic.IList<string> Component3 ()
		{
			const string __id = "component3.()Ljava/util/List;";
			return global::Android.Runtime.JavaList<string>.FromJniHandle (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("component4", "()Ljava/lang/Integer;", "")]
		public unsafe global::Java.Lang.Integer Component4 ()
		{
			const string __id = "component4.()Ljava/lang/Integer;";
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("component5", "()I", "")]
		public unsafe int Component5 ()
		{
			const string __id = "component5.()I";
			return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
		}

		[Register ("component6", "()Ljava/lang/String;", "")]
		public unsafe string Component6 ()
		{
			const string __id = "component6.()Ljava/lang/String;";
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Takes the same six values as the constructor, with the fourth named p3, passes them to
		/// Java's copy and wraps the object that comes back.
		/// </summary>
		[Register ("copy", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/List;Ljava/lang/Integer;ILjava/lang/String;)Lcom/welrera/albevio/StoryImageQuizComponent;", "")]
		public unsafe global::Com.Welrera.Albevio.StoryImageQuizComponent Copy (string id, string title, global::System.Collections.Generic.IList<string> options, global::Java.Lang.Integer p3, int selectedOptionIndex, string customPayload)
		{
			IntPtr native_id = JNIEnv.NewString (id);
			IntPtr native_title = JNIEnv.NewString (title);
			// Marshalled as in the constructor: a new local reference for each string and for the
			// list, all deleted in the finally block below.
			IntPtr native_options = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (options);
			IntPtr native_customPayload = JNIEnv.NewString (customPayload);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_id);
				__args [1] = new JniArgumentValue (native_title);
				__args [2] = new JniArgumentValue (native_options);
				// A null p3 reaches Java as a null Integer reference.
				__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__args [4] = new JniArgumentValue (selectedOptionIndex);
				__args [5] = new JniArgumentValue (native_customPayload);
				const string __id = "copy.(Ljava/lang/String;Ljava/lang/String;Ljava/util/List;Ljava/lang/Integer;ILjava/lang/String;)Lcom/welrera/albevio/StoryImageQuizComponent;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// GetObject takes ownership of the returned local reference while wrapping it.
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryImageQuizComponent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
				JNIEnv.DeleteLocalRef (native_title);
				JNIEnv.DeleteLocalRef (native_options);
				JNIEnv.DeleteLocalRef (native_customPayload);
				// Keeps the list and the Integer wrapper alive until Java's copy has returned.
				global::System.GC.KeepAlive (options);
				global::System.GC.KeepAlive (p3);
			}
		}

	}
}
