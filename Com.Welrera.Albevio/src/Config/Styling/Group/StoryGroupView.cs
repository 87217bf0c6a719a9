/*
 * Lets C# code subclass and call a Java FrameLayout type whose one abstract method, PopulateView,
 * fills the view from a StoryGroup. Calls go both ways over JNI. When Java invokes populateView on
 * a managed subclass, the Register attribute names
 * GetPopulateView_Lcom_welrera_albevio_StoryGroup_Handler, whose cached delegate runs
 * n_PopulateView to unwrap the raw handles and call the override. StoryGroupViewInvoker is the
 * concrete wrapper for Java-side instances and sends PopulateView back to Java. Each class
 * resolves its Java calls through its own static _members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config.Styling.Group {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupView']"
	[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/group/StoryGroupView", DoNotGenerateAcw=true)]
	public abstract class StoryGroupView : global::Android.Widget.FrameLayout {

		/// <summary>
		/// Holds the delegate for Java-to-managed populateView calls, and stays null until the
		/// runtime first asks for the handler.
		/// </summary>
		static Delegate? cb_populateView_Lcom_welrera_albevio_StoryGroup_;
#pragma warning disable 0169
		static Delegate GetPopulateView_Lcom_welrera_albevio_StoryGroup_Handler ()
		{
			// The delegate is built on the first request and reused on later ones.
			if (cb_populateView_Lcom_welrera_albevio_StoryGroup_ == null)
				cb_populateView_Lcom_welrera_albevio_StoryGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PopulateView_Lcom_welrera_albevio_StoryGroup_);
			return cb_populateView_Lcom_welrera_albevio_StoryGroup_;
		}

		/// <summary>
		/// DoNotTransfer wraps both the receiver and the argument without taking over their
		/// references, so those references stay owned by the Java caller.
		/// </summary>
		static void n_PopulateView_Lcom_welrera_albevio_StoryGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_storyGroup)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Welrera.Albevio.Config.Styling.Group.StoryGroupView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var storyGroup = global::Java.Lang.Object.GetObject<Com.Welrera.Albevio.StoryGroup> (native_storyGroup, JniHandleOwnership.DoNotTransfer)!;
			__this.PopulateView (storyGroup);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupView']/method[@name='populateView' and count(parameter)=1 and parameter[1][@type='com.welrera.albevio.StoryGroup']]"
		[global::Android.Runtime.Register ("populateView", "(Lcom/welrera/albevio/StoryGroup;)V", "GetPopulateView_Lcom_welrera_albevio_StoryGroup_Handler")]
		public abstract void PopulateView (global::Com.Welrera.Albevio.StoryGroup storyGroup);

		/// <summary>
		/// Binds the Java class name to this managed type, and class_ref, JniPeerMembers and both
		/// Threshold properties read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/group/StoryGroupView", typeof (global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupView));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected StoryGroupView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupView']/constructor[@name='StoryGroupView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe StoryGroupView (global::Android.Content.Context? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object first and the runtime is now
			// building its managed wrapper, so returning here avoids making a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passes the runtime type so that a managed subclass gets its own Java class. The
				// handle is stored before FinishCreateInstance runs the Java constructor, so the
				// wrapper is already bound if that constructor calls back into managed code.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only the raw handle of p0 went into __args, so p0 must stay reachable until the
				// JNI call has finished.
				GC.KeepAlive (p0);
			}
		}

	}

	/// <summary>
	/// Concrete subclass so that Java objects of the abstract type can have a managed wrapper. It
	/// declares its own _members because the field in the base class is private.
	/// </summary>
	[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/group/StoryGroupView", DoNotGenerateAcw=true)]
	internal class StoryGroupViewInvoker : StoryGroupView {
		public StoryGroupViewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupView']/method[@name='populateView' and count(parameter)=1 and parameter[1][@type='com.welrera.albevio.StoryGroup']]"
		[global::Android.Runtime.Register ("populateView", "(Lcom/welrera/albevio/StoryGroup;)V", "GetPopulateView_Lcom_welrera_albevio_StoryGroup_Handler")]
		public override unsafe void PopulateView (global::Com.Welrera.Albevio.StoryGroup storyGroup)
		{
			const string __id = "populateView.(Lcom/welrera/albevio/StoryGroup;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (storyGroup == null ? IntPtr.Zero : ((global::Java.Lang.Object) storyGroup).Handle);
				// Dispatches through Java, so the populateView of the Java object runs; a null
				// storyGroup arrives in Java as null.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (storyGroup);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/group/StoryGroupView", typeof (StoryGroupViewInvoker));
	}
}
