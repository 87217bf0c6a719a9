/*
 * Lets C# code supply or call a Java factory whose one abstract method, CreateView, returns a
 * StoryGroupView. A managed subclass overrides CreateView. When Java calls createView, the handler
 * named in the Register attribute lazily builds a delegate for n_CreateView, which wraps the Java
 * receiver, runs the override and returns the view as a new local reference.
 * StoryGroupViewFactoryInvoker is the concrete wrapper for Java-side factories and forwards
 * CreateView to the Java method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config.Styling.Group {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupViewFactory']"
	[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/group/StoryGroupViewFactory", DoNotGenerateAcw=true)]
	public abstract class StoryGroupViewFactory : global::Java.Lang.Object {

		/// <summary>
		/// Delegate handed to the runtime for createView, which stays null until the handler is
		/// first requested.
		/// </summary>
		static Delegate? cb_createView;
#pragma warning disable 0169
		static Delegate GetCreateViewHandler ()
		{
			if (cb_createView == null)
				cb_createView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateView);
			return cb_createView;
		}

		/// <summary>
		/// The receiver is borrowed with DoNotTransfer. The view the override returns becomes a
		/// fresh local reference, which is what Java receives as the return value.
		/// </summary>
		static IntPtr n_CreateView (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Welrera.Albevio.Config.Styling.Group.StoryGroupViewFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateView ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupViewFactory']/method[@name='createView' and count(parameter)=0]"
		[global::Android.Runtime.Register ("createView", "()Lcom/welrera/albevio/config/styling/group/StoryGroupView;", "GetCreateViewHandler")]
		public abstract global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupView CreateView ();

		/// <summary>
		/// Ties the Java class name to this managed type, and every JNI lookup in the class goes
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/group/StoryGroupViewFactory", typeof (global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupViewFactory));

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

		protected StoryGroupViewFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupViewFactory']/constructor[@name='StoryGroupViewFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe StoryGroupViewFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when one already backs this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// There are no constructor arguments, so null replaces the argument array. The
				// runtime type selects the Java class, and the handle is stored before
				// FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

	}

	/// <summary>
	/// Concrete subclass so that Java factories of the abstract type can be wrapped. It has its own
	/// _members because the field in the base class is private.
	/// </summary>
	[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/group/StoryGroupViewFactory", DoNotGenerateAcw=true)]
	internal class StoryGroupViewFactoryInvoker : StoryGroupViewFactory {
		public StoryGroupViewFactoryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='StoryGroupViewFactory']/method[@name='createView' and count(parameter)=0]"
		[global::Android.Runtime.Register ("createView", "()Lcom/welrera/albevio/config/styling/group/StoryGroupView;", "GetCreateViewHandler")]
		public override unsafe global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupView CreateView ()
		{
			const string __id = "createView.()Lcom/welrera/albevio/config/styling/group/StoryGroupView;";
			try {
				// Virtual call through Java. TransferLocalRef then hands the returned local
				// reference to the wrapper that GetObject produces.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupView> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/group/StoryGroupViewFactory", typeof (StoryGroupViewFactoryInvoker));
	}
}
