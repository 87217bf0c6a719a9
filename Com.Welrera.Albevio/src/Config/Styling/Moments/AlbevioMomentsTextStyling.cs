/*
 * Wraps a sealed Java text-styling object for moments, together with its builder, so that C# can
 * create and derive it over JNI. Both calls that take data pass collections. Copy turns a managed
 * dictionary with string keys and Typeface values into a Java Map, and Builder.SetCustomFonts
 * turns a managed list of MomentsCustomFont into a Java List. Each conversion yields a local JNI
 * reference that is deleted right after the Java call. A Builder is constructed, given fonts, and
 * then Build returns the styling.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config.Styling.Moments {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsTextStyling']"
	[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling", DoNotGenerateAcw=true)]
	public sealed class AlbevioMomentsTextStyling : global::Java.Lang.Object {
		/// <summary>
		/// Binds this type to its Java class, and Copy is looked up through it by name and
		/// signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling", typeof (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling));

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
		/// The only constructor, which wraps a reference Java returned, such as the result of Copy
		/// or Builder.Build.
		/// </summary>
		internal AlbevioMomentsTextStyling (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsTextStyling']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
		[global::Android.Runtime.Register ("copy", "(Ljava/util/Map;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;", "")]
		public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling Copy (global::System.Collections.Generic.IDictionary<string, global::Android.Graphics.Typeface?>? customFontMap)
		{
			const string __id = "copy.(Ljava/util/Map;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;";
			// The conversion runs before the try block, so the finally block only deletes a
			// reference that was actually made; a null customFontMap becomes IntPtr.Zero.
			var native_customFontMap = global::Android.Runtime.JavaDictionary<string, global::Android.Graphics.Typeface>.ToLocalJniHandle (customFontMap);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_customFontMap);
				// The class is sealed, so the Java copy method is called directly, and its result
				// is wrapped with TransferLocalRef on the next line.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Deletes the local reference to the converted map once Java has returned, because
				// local references are a limited per-thread resource. Java keeps its own
				// references to anything it stored.
				JNIEnv.DeleteLocalRef (native_customFontMap);
				// Keeps the managed dictionary reachable until the call is over.
				GC.KeepAlive (customFontMap);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsTextStyling.Builder']"
		[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Binds the builder wrapper to the nested Java builder class, named with a $ as nested
			/// Java classes are.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling$Builder", typeof (global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling.Builder));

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
			/// Wraps an existing Java builder reference, as SetCustomFonts does with the builder
			/// Java returns.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsTextStyling.Builder']/constructor[@name='AlbevioMomentsTextStyling.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a Java builder already backs this wrapper.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				try {
					// Allocates the Java builder, stores its handle, and then runs the no-argument
					// Java constructor in FinishCreateInstance.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsTextStyling.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling Build ()
			{
				const string __id = "build.()Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling;";
				try {
					// Asks the Java builder for the finished text styling, so fonts set before
					// this call are what it has to build from.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welrera.albevio.config.styling.moments']/class[@name='AlbevioMomentsTextStyling.Builder']/method[@name='setCustomFonts' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.welrera.albevio.config.styling.moments.MomentsCustomFont&gt;']]"
			[global::Android.Runtime.Register ("setCustomFonts", "(Ljava/util/List;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling.Builder SetCustomFonts (global::System.Collections.Generic.IList<global::Com.Welrera.Albevio.Config.Styling.Moments.MomentsCustomFont>? fonts)
			{
				const string __id = "setCustomFonts.(Ljava/util/List;)Lcom/welrera/albevio/config/styling/moments/AlbevioMomentsTextStyling$Builder;";
				// Converts the managed list into a Java List reference before the try block, so a
				// failed conversion leaves nothing to delete; a null list becomes IntPtr.Zero.
				var native_fonts = global::Android.Runtime.JavaList<global::Com.Welrera.Albevio.Config.Styling.Moments.MomentsCustomFont>.ToLocalJniHandle (fonts);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_fonts);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Moments.AlbevioMomentsTextStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Deletes the local List reference after the call, and keeps the managed list
					// reachable until then.
					JNIEnv.DeleteLocalRef (native_fonts);
					GC.KeepAlive (fonts);
				}
			}

		}
	}
}
