/*
 * Wraps a Java StoryPromoCodeComponent, a subtype of StoryComponent that is built from an id
 * string and a text string. The constructor and Copy both turn the two managed strings into local
 * Java strings, call Java through the shared _members cache, and free those references in a
 * finally block. Text, Component1 and Component2 each call a no-argument Java method and read the
 * returned string into a managed one.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Welrera.Albevio {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryPromoCodeComponent']"
	[Register ("com/welrera/albevio/StoryPromoCodeComponent", DoNotGenerateAcw = true)]
	public sealed partial class StoryPromoCodeComponent : global::Com.Welrera.Albevio.StoryComponent {


		/// <summary>
		/// Raw JNI class handle for this subtype, read from this class's own _members rather than
		/// from the base class's cache.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Replaces the StoryComponent cache, so calls inherited from StoryComponent resolve
		/// against this Java subtype.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Advanced user-only API")]
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers => _members;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Advanced user-only API")]
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Advanced user-only API")]
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// A cache separate from StoryComponent's: every '__id' below is looked up against
		/// com/welrera/albevio/StoryPromoCodeComponent.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/StoryPromoCodeComponent", typeof (StoryPromoCodeComponent));
		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object.
		/// </summary>
		internal StoryPromoCodeComponent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryPromoCodeComponent']/constructor[@name='StoryPromoCodeComponent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe StoryPromoCodeComponent (string? id, string? text) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle after the base call means a Java object is already bound to this
			// peer, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_id = JNIEnv.NewString (id);
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_id);
				__args [1] = new JniArgumentValue (native_text);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				// The handle is set before FinishCreateInstance so that call can finish
				// construction on this peer with the same two arguments.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// No GC.KeepAlive is needed here, because Java received only new Java strings and
				// never a managed peer's handle.
				JNIEnv.DeleteLocalRef (native_id);
				JNIEnv.DeleteLocalRef (native_text);
			}
		}


		public unsafe string? Text {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryPromoCodeComponent']/method[@name='getText' and count(parameter)=0]"
			[Register ("getText", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getText.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Reads the getText result into a managed string and releases its local reference
				// through TransferLocalRef.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryPromoCodeComponent']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Ljava/lang/String;", "")]
		public unsafe string? Component1 ()
		{
			// component1 and component2 both return String, matching the constructor's two
			// parameters, id and then text.
			const string __id = "component1.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryPromoCodeComponent']/method[@name='component2' and count(parameter)=0]"
		[Register ("component2", "()Ljava/lang/String;", "")]
		public unsafe string? Component2 ()
		{
			const string __id = "component2.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio']/class[@name='StoryPromoCodeComponent']/method[@name='copy' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("copy", "(Ljava/lang/String;Ljava/lang/String;)Lcom/welrera/albevio/StoryPromoCodeComponent;", "")]
		public unsafe global::Com.Welrera.Albevio.StoryPromoCodeComponent Copy (string? id, string? text)
		{
			const string __id = "copy.(Ljava/lang/String;Ljava/lang/String;)Lcom/welrera/albevio/StoryPromoCodeComponent;";
			IntPtr native_id = JNIEnv.NewString (id);
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_id);
				__args [1] = new JniArgumentValue (native_text);
				// Calls Java copy on this instance with the given id and text, and wraps the
				// returned object as a StoryPromoCodeComponent peer.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.StoryPromoCodeComponent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_id);
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

	}
}
