/*
 * Wraps a Java StoryMedia object so managed code can build and read it through JNI. Every member
 * goes through the shared static _members, which finds Java methods by name and JNI signature and
 * calls them nonvirtually on the wrapped handle. The public constructor turns a StoryType, two
 * lists and two strings into JNI arguments, creates the Java object and binds its handle to this
 * instance. The getters call the Java accessors and turn each returned local reference into a
 * managed string, list or peer. Copy sends five values back to Java and wraps the StoryMedia that
 * Java returns.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Welrera.Albevio {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']"
	[Register ("com/welrera/albevio/StoryMedia", DoNotGenerateAcw = true)]
	public sealed partial class StoryMedia : Java.Lang.Object {


		/// <summary>
		/// Raw JNI class handle for com/welrera/albevio/StoryMedia, read from the member cache
		/// rather than looked up again.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class this type's member cache, so inherited Java.Lang.Object calls look
		/// up methods on StoryMedia rather than on java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Advanced user-only API")]
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Tells the base class which Java class this wrapper is bound to, taken from the same
		/// cache as class_ref.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Advanced user-only API")]
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Tells the base class which managed type the cache was registered for, which is always
		/// StoryMedia.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Advanced user-only API")]
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// All instances and members below share this cache. It is built from the JNI class name
		/// and typeof(StoryMedia), looks up each Java constructor or method once by its '__id'
		/// string (name, a dot, then the signature), and reuses the cached ID on later calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/StoryMedia", typeof (StoryMedia));
		/// <summary>
		/// Wraps an existing Java reference instead of creating an object; transfer sets how
		/// ownership of that reference passes to this peer.
		/// </summary>
		internal StoryMedia (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/constructor[@name='StoryMedia' and count(parameter)=5 and parameter[1][@type='com.welrera.albevio.StoryType'] and parameter[2][@type='java.util.List&lt;com.welrera.albevio.StoryComponent&gt;'] and parameter[3][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
		[Register (".ctor", "(Lcom/welrera/albevio/StoryType;Ljava/util/List;Ljava/util/List;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe StoryMedia (global::Com.Welrera.Albevio.StoryType type, IList<global::Com.Welrera.Albevio.StoryComponent>? storyComponentList, IList<string>? actionUrlList, string? actionUrl, string? previewUrl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor ran with IntPtr.Zero, so a nonzero Handle here means a Java
			// object is already bound to this peer, and creating a second one must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Each list and string becomes a new local JNI reference, which must stay valid until
			// FinishCreateInstance returns and is released in the finally block.
			IntPtr native_storyComponentList = global::Android.Runtime.JavaList<global::Com.Welrera.Albevio.StoryComponent>.ToLocalJniHandle (storyComponentList);
			IntPtr native_actionUrlList = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (actionUrlList);
			IntPtr native_actionUrl = JNIEnv.NewString (actionUrl);
			IntPtr native_previewUrl = JNIEnv.NewString (previewUrl);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// The StoryType is passed by its existing handle rather than a new reference, so
				// it is not deleted afterwards; a null type is sent as IntPtr.Zero.
				__args [0] = new JniArgumentValue (type == null ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [1] = new JniArgumentValue (native_storyComponentList);
				__args [2] = new JniArgumentValue (native_actionUrlList);
				__args [3] = new JniArgumentValue (native_actionUrl);
				__args [4] = new JniArgumentValue (native_previewUrl);
				// The signature string must match the Java constructor exactly or the lookup
				// fails; GetType() passes the runtime type of this peer to the creation step.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/welrera/albevio/StoryType;Ljava/util/List;Ljava/util/List;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				// SetHandle takes over the returned local reference before FinishCreateInstance,
				// because that call needs this peer to already carry the new handle when it
				// finishes construction with the same five arguments.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/welrera/albevio/StoryType;Ljava/util/List;Ljava/util/List;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Runs even if creation throws, so none of the four local references leaks from
				// the limited JNI local reference table.
				JNIEnv.DeleteLocalRef (native_storyComponentList);
				JNIEnv.DeleteLocalRef (native_actionUrlList);
				JNIEnv.DeleteLocalRef (native_actionUrl);
				JNIEnv.DeleteLocalRef (native_previewUrl);
				// Java only received raw handles, so these calls keep the managed objects behind
				// them from being collected before the call ends. The two strings need no such
				// guard, because NewString already built separate Java strings from them.
				GC.KeepAlive(type);
				GC.KeepAlive(storyComponentList);
				GC.KeepAlive(actionUrlList);
			}
		}


		public unsafe string? ActionUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='getActionUrl' and count(parameter)=0]"
			[Register ("getActionUrl", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getActionUrl.()Ljava/lang/String;";
				// Makes a nonvirtual call to getActionUrl with no arguments. GetString with
				// TransferLocalRef reads the returned Java string, releases its local reference,
				// and gives null when Java returns null.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		public unsafe IList<string>? ActionUrlList {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='getActionUrlList' and count(parameter)=0]"
			[Register ("getActionUrlList", "()Ljava/util/List;", "")]
			get {
				const string __id = "getActionUrlList.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// FromJniHandle wraps the returned java.util.List as an IList<string> and takes
				// over its local reference.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		public unsafe string? PreviewUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='getPreviewUrl' and count(parameter)=0]"
			[Register ("getPreviewUrl", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPreviewUrl.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Follows the same path as ActionUrl, but calls getPreviewUrl.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='setPreviewUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPreviewUrl", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setPreviewUrl.(Ljava/lang/String;)V";
				// The new value becomes a fresh local Java string for setPreviewUrl, and the
				// finally block deletes it whether or not the call throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public unsafe IList<global::Com.Welrera.Albevio.StoryComponent>? StoryComponentList {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='getStoryComponentList' and count(parameter)=0]"
			[Register ("getStoryComponentList", "()Ljava/util/List;", "")]
			get {
				const string __id = "getStoryComponentList.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the list the same way as ActionUrlList, but with StoryComponent elements.
				return global::Android.Runtime.JavaList<global::Com.Welrera.Albevio.StoryComponent>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		public unsafe global::Com.Welrera.Albevio.StoryType Type {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='getType' and count(parameter)=0]"
			[Register ("getType", "()Lcom/welrera/albevio/StoryType;", "")]
			get {
				const string __id = "getType.()Lcom/welrera/albevio/StoryType;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetObject returns the managed StoryType peer for the returned reference and
				// takes over that local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Lcom/welrera/albevio/StoryType;", "")]
		public unsafe global::Com.Welrera.Albevio.StoryType Component1 ()
		{
			// component1 through component5 call Java methods whose return types follow the
			// constructor's five parameters in order: StoryType, the component list, the URL list
			// and then two strings.
			const string __id = "component1.()Lcom/welrera/albevio/StoryType;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='component2' and count(parameter)=0]"
		[Register ("component2", "()Ljava/util/List;", "")]
		public unsafe IList<global::Com.Welrera.Albevio.StoryComponent> Component2 ()
		{
			const string __id = "component2.()Ljava/util/List;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaList<global::Com.Welrera.Albevio.StoryComponent>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='component3' and count(parameter)=0]"
		[Register ("component3", "()Ljava/util/List;", "")]
		public unsafe IList<string> Component3 ()
		{
			const string __id = "component3.()Ljava/util/List;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='component4' and count(parameter)=0]"
		[Register ("component4", "()Ljava/lang/String;", "")]
		public unsafe string Component4 ()
		{
			const string __id = "component4.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='component5' and count(parameter)=0]"
		[Register ("component5", "()Ljava/lang/String;", "")]
		public unsafe string Component5 ()
		{
			const string __id = "component5.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryMedia']/method[@name='copy' and count(parameter)=5 and parameter[1][@type='com.welrera.albevio.StoryType'] and parameter[2][@type='java.util.List&lt;com.welrera.albevio.StoryComponent&gt;'] and parameter[3][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
		[Register ("copy", "(Lcom/welrera/albevio/StoryType;Ljava/util/List;Ljava/util/List;Ljava/lang/String;Ljava/lang/String;)Lcom/welrera/albevio/StoryMedia;", "")]
		public unsafe global::Com.Welrera.Albevio.StoryMedia Copy (global::Com.Welrera.Albevio.StoryType type, IList<global::Com.Welrera.Albevio.StoryComponent>? storyComponentList, IList<string>? actionUrlList, string? actionUrl, string? previewUrl)
		{
			// Converts the arguments exactly as the constructor does, but calls Java copy on this
			// instance and wraps the StoryMedia it returns. The finally block frees the four local
			// references and keeps type and both lists alive through the call.
			const string __id = "copy.(Lcom/welrera/albevio/StoryType;Ljava/util/List;Ljava/util/List;Ljava/lang/String;Ljava/lang/String;)Lcom/welrera/albevio/StoryMedia;";
			IntPtr native_storyComponentList = global::Android.Runtime.JavaList<global::Com.Welrera.Albevio.StoryComponent>.ToLocalJniHandle (storyComponentList);
			IntPtr native_actionUrlList = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (actionUrlList);
			IntPtr native_actionUrl = JNIEnv.NewString (actionUrl);
			IntPtr native_previewUrl = JNIEnv.NewString (previewUrl);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (type == null ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [1] = new JniArgumentValue (native_storyComponentList);
				__args [2] = new JniArgumentValue (native_actionUrlList);
				__args [3] = new JniArgumentValue (native_actionUrl);
				__args [4] = new JniArgumentValue (native_previewUrl);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryMedia> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_storyComponentList);
				JNIEnv.DeleteLocalRef (native_actionUrlList);
				JNIEnv.DeleteLocalRef (native_actionUrl);
				JNIEnv.DeleteLocalRef (native_previewUrl);
				GC.KeepAlive(type);
				GC.KeepAlive(storyComponentList);
				GC.KeepAlive(actionUrlList);
			}
		}

	}
}
