/*
 * Wraps a sealed Java styling object for moments, together with its Java builder, so that C# can
 * build and derive it over JNI. The only constructor is internal and wraps an existing reference,
 * so callers get an instance from Builder.Build or from Copy on an existing one. The Builder is
 * made with a Java constructor call, each setter passes one value to the Java builder, and Build
 * returns the finished styling. Every call converts its managed arguments to JNI values, invokes
 * the exact Java method by name and signature, and wraps the reference Java returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config.Styling.Moments {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling']"
	[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/moments/AlbevioMomentsStyling", DoNotGenerateAcw=true)]
	public sealed class AlbevioMomentsStyling : global::Java.Lang.Object {
		/// <summary>
		/// Binds this type to its Java class, and each call below is resolved through it by method
		/// name and JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/moments/AlbevioMomentsStyling", typeof (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling));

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

		/// <summary>
		/// Wraps a reference Java returned, as Copy and Builder.Build do; transfer decides whether
		/// the wrapper takes ownership of that reference.
		/// </summary>
		internal AlbevioMomentsStyling (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling']/method[@name='copy' and count(parameter)=4]"
		[global::Android.Runtime.Register ("copy", "(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsIconStyling;Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsLinkCTAStyling;Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;Z)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling;", "")]
		public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling Copy (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsIconStyling? iconStyling, global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsLinkCTAStyling? linkCTAStyling, global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling? textStyling, bool showMomentsUserAnalytics)
		{
			// Pairs the Java method name with its JNI signature: three object parameters, Z for
			// the boolean, and the styling class returned. It must match the Java method exactly,
			// or the lookup fails when the call is made.
			const string __id = "copy.(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsIconStyling;Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsLinkCTAStyling;Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;Z)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling;";
			try {
				// Has one slot per Java parameter, in the same order. For example, Copy(null, cta,
				// null, true) fills the slots with IntPtr.Zero, cta.Handle, IntPtr.Zero and true,
				// and Java receives the two zero handles as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (iconStyling == null ? IntPtr.Zero : ((global::Java.Lang.Object) iconStyling).Handle);
				__args [1] = new JniArgumentValue (linkCTAStyling == null ? IntPtr.Zero : ((global::Java.Lang.Object) linkCTAStyling).Handle);
				__args [2] = new JniArgumentValue (textStyling == null ? IntPtr.Zero : ((global::Java.Lang.Object) textStyling).Handle);
				__args [3] = new JniArgumentValue (showMomentsUserAnalytics);
				// The class is sealed, so the Java method is invoked directly without a virtual
				// lookup.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives the new wrapper the local reference Java returned, so
				// that wrapper tracks and releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps the three managed wrappers reachable until the JNI call has used their raw
				// handles; the bool was passed by value and needs nothing.
				GC.KeepAlive (iconStyling);
				GC.KeepAlive (linkCTAStyling);
				GC.KeepAlive (textStyling);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling.Builder']"
		[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {
			/// <summary>
			/// This is a builder for AlbevioMomentsStyling. Each setter calls the Java builder and
			/// wraps the builder it returns, so calls can be chained.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder", typeof (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder));

			/// <summary>
			/// Raw handle of the Java builder class, for code in this assembly that needs the class
			/// itself rather than an instance.
			/// </summary>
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

			/// <summary>
			/// Wraps an existing Java builder reference, such as the one each setter gets back from
			/// Java.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling.Builder']/constructor[@name='AlbevioMomentsStyling.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a Java builder already backs this wrapper, so only one Java
				// object is made for it.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				try {
					// With no arguments, the Java builder is allocated and its handle stored with
					// TransferLocalRef, and then FinishCreateInstance runs the no-argument Java
					// constructor.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling Build ()
			{
				const string __id = "build.()Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling;";
				try {
					// Asks the Java builder for the styling object, so only values set through the
					// setters before this call can reach it. The reference is then wrapped as an
					// AlbevioMomentsStyling through its internal constructor.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling.Builder']/method[@name='setIconStyling' and count(parameter)=1 and parameter[1][@type='com.welrera.albevio.config.styling.moments.AlbevioMomentsIconStyling']]"
			[global::Android.Runtime.Register ("setIconStyling", "(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsIconStyling;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder SetIconStyling (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsIconStyling? iconStyling)
			{
				const string __id = "setIconStyling.(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsIconStyling;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null iconStyling is sent as IntPtr.Zero, which Java sees as null; how that
					// is handled is decided on the Java side.
					__args [0] = new JniArgumentValue (iconStyling == null ? IntPtr.Zero : ((global::Java.Lang.Object) iconStyling).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Only the raw handle was passed, so the managed argument must stay reachable
					// until the call returns.
					GC.KeepAlive (iconStyling);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling.Builder']/method[@name='setLinkCtaStyling' and count(parameter)=1 and parameter[1][@type='com.welrera.albevio.config.styling.moments.AlbevioMomentsLinkCTAStyling']]"
			[global::Android.Runtime.Register ("setLinkCtaStyling", "(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsLinkCTAStyling;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder SetLinkCtaStyling (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsLinkCTAStyling? linkCTAStyling)
			{
				// The Java method is spelled setLinkCtaStyling while the managed parameter is
				// linkCTAStyling. __id must keep the Java spelling exactly for the lookup to
				// succeed.
				const string __id = "setLinkCtaStyling.(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsLinkCTAStyling;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (linkCTAStyling == null ? IntPtr.Zero : ((global::Java.Lang.Object) linkCTAStyling).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (linkCTAStyling);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling.Builder']/method[@name='setMomentsUserAnalyticsVisibility' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setMomentsUserAnalyticsVisibility", "(Z)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder SetMomentsUserAnalyticsVisibility (bool isVisible)
			{
				const string __id = "setMomentsUserAnalyticsVisibility.(Z)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bool is copied into the slot by value, so nothing needs keeping alive
					// and the finally block is empty.
					__args [0] = new JniArgumentValue (isVisible);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsStyling.Builder']/method[@name='setTextStylingStyling' and count(parameter)=1 and parameter[1][@type='com.welrera.albevio.config.styling.moments.AlbevioMomentsTextStyling']]"
			[global::Android.Runtime.Register ("setTextStylingStyling", "(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder SetTextStylingStyling (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling? styling)
			{
				// The Java method is named setTextStylingStyling and the managed method keeps that
				// spelling. Changing the name inside __id would break the JNI lookup.
				const string __id = "setTextStylingStyling.(Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (styling == null ? IntPtr.Zero : ((global::Java.Lang.Object) styling).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					// Wraps the builder reference Java returned, taking ownership of that local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (styling);
				}
			}

		}
	}
}
