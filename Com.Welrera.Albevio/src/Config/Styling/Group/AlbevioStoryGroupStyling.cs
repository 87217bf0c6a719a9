/*
 * Wraps a Java styling object for story groups that takes 19 values, so managed code can create
 * one with every value given, or get a new one from an existing instance through Copy. The
 * constructor and Copy marshal the same 19 arguments in the same order. The two integer lists and
 * the string become new local references that are deleted afterwards. Other reference types are
 * passed by their existing handles, with null sent as Java null, and the ints and the bool go by
 * value. All state lives in the Java object behind Handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config.Styling.Group {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='AlbevioStoryGroupStyling']"
	[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling", DoNotGenerateAcw=true)]
	public sealed partial class AlbevioStoryGroupStyling : global::Java.Lang.Object {
		/// <summary>
		/// Binds the managed type to its JNI class name; the constructor and Copy both resolve
		/// their JNI signatures through this one static table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling", typeof (AlbevioStoryGroupStyling));

		/// <summary>
		/// Gives code in this assembly the Java class handle and hides the base member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the base Java.Lang.Object code use the same _members table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members come from _members and name this class's Java class and managed
		/// type to the base class.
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
		/// Wraps an existing Java reference, and transfer decides whether the wrapper takes
		/// ownership of it; no Java constructor runs on this path.
		/// </summary>
		internal AlbevioStoryGroupStyling (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='AlbevioStoryGroupStyling']/constructor[@name='AlbevioStoryGroupStyling' and count(parameter)=19 and parameter[1][@type='java.util.List&lt;java.lang.Integer&gt;'] and parameter[2][@type='java.util.List&lt;java.lang.Integer&gt;'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.Integer'] and parameter[5][@type='java.lang.Integer'] and parameter[6][@type='int'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='com.welrera.albevio.StoryGroupAnimation'] and parameter[9][@type='int'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='android.graphics.Typeface'] and parameter[13][@type='kotlin.Pair'] and parameter[14][@type='java.lang.Integer'] and parameter[15][@type='java.lang.Integer'] and parameter[16][@type='java.lang.Integer'] and parameter[17][@type='boolean'] and parameter[18][@type='com.welrera.albevio.StoryGroupSize'] and parameter[19][@type='com.welrera.albevio.config.styling.group.StoryGroupViewFactory']]"
		[Register (".ctor", "(Ljava/util/List;Ljava/util/List;ILjava/lang/Integer;Ljava/lang/Integer;ILjava/lang/String;Lcom/welrera/albevio/StoryGroupAnimation;IIILandroid/graphics/Typeface;Lkotlin/Pair;Ljava/lang/Integer;Ljava/lang/Integer;Ljava/lang/Integer;ZLcom/welrera/albevio/StoryGroupSize;Lcom/welrera/albevio/config/styling/group/StoryGroupViewFactory;)V", "")]
		public unsafe AlbevioStoryGroupStyling (global::System.Collections.Generic.IList<global::Java.Lang.Integer>? p0, global::System.Collections.Generic.IList<global::Java.Lang.Integer>? p1, int p2, global::Java.Lang.Integer? p3, global::Java.Lang.Integer? p4, int p5, string? p6, global::Com.Welrera.Albevio.StoryGroupAnimation? p7, int p8, int p9, int p10, global::Android.Graphics.Typeface? p11, global::Kotlin.Pair? p12, global::Java.Lang.Integer? p13, global::Java.Lang.Integer? p14, global::Java.Lang.Integer? p15, bool p16, global::Com.Welrera.Albevio.StoryGroupSize? p17, global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupViewFactory? p18)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is zero after the base call unless one was already attached; in that case no
			// second Java object is created and none of the arguments is marshalled.
			if (Handle != IntPtr.Zero)
				return;

			// Three arguments need new Java objects: the two integer lists and the string. They
			// are created before the try, so the finally block deletes exactly these three local
			// references whether construction succeeds or throws.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (p1);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			try {
				// The 19 slots, one per parameter, follow the order of the JNI signature; Copy
				// takes the same types in the same order under descriptive names, for example
				// iconBorderColorSeen for slot 0 and groupViewFactory for slot 18.
				JniArgumentValue* __args = stackalloc JniArgumentValue [19];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The value-type slots (indices 2, 5, 8, 9, 10 and 16) carry the number or bool
				// itself and need no keep-alive.
				__args [2] = new JniArgumentValue (p2);
				// Boxed Integer slots and the other object slots pass the wrapper's handle, or
				// IntPtr.Zero when the argument is null.
				__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue (native_p6);
				__args [7] = new JniArgumentValue ((p7 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p7).Handle);
				__args [8] = new JniArgumentValue (p8);
				__args [9] = new JniArgumentValue (p9);
				__args [10] = new JniArgumentValue (p10);
				__args [11] = new JniArgumentValue ((p11 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p11).Handle);
				__args [12] = new JniArgumentValue ((p12 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p12).Handle);
				__args [13] = new JniArgumentValue ((p13 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p13).Handle);
				__args [14] = new JniArgumentValue ((p14 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p14).Handle);
				__args [15] = new JniArgumentValue ((p15 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p15).Handle);
				__args [16] = new JniArgumentValue (p16);
				__args [17] = new JniArgumentValue ((p17 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p17).Handle);
				__args [18] = new JniArgumentValue ((p18 == null) ? IntPtr.Zero : p18.Handle);
				// Creation runs StartCreateInstance, SetHandle and FinishCreateInstance in that
				// order; the signature string must be identical in both create calls and must
				// match the order of __args.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Ljava/util/List;ILjava/lang/Integer;Ljava/lang/Integer;ILjava/lang/String;Lcom/welrera/albevio/StoryGroupAnimation;IIILandroid/graphics/Typeface;Lkotlin/Pair;Ljava/lang/Integer;Ljava/lang/Integer;Ljava/lang/Integer;ZLcom/welrera/albevio/StoryGroupSize;Lcom/welrera/albevio/config/styling/group/StoryGroupViewFactory;)V", GetType (), __args);
				// This wrapper takes ownership of the new object's local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Ljava/util/List;ILjava/lang/Integer;Ljava/lang/Integer;ILjava/lang/String;Lcom/welrera/albevio/StoryGroupAnimation;IIILandroid/graphics/Typeface;Lkotlin/Pair;Ljava/lang/Integer;Ljava/lang/Integer;Ljava/lang/Integer;ZLcom/welrera/albevio/StoryGroupSize;Lcom/welrera/albevio/config/styling/group/StoryGroupViewFactory;)V", this, __args);
			} finally {
				// Only the three references created above are deleted here; the handles of the
				// passed-in wrappers belong to those wrappers and are left alone.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p6);
				// Every reference-type parameter except the string is kept alive until this point,
				// twelve in all, so none is collected while Java still reads its handle; the
				// string needs no keep-alive because Java received a separate string object.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p3);
				GC.KeepAlive (p4);
				GC.KeepAlive (p7);
				GC.KeepAlive (p11);
				GC.KeepAlive (p12);
				GC.KeepAlive (p13);
				GC.KeepAlive (p14);
				GC.KeepAlive (p15);
				GC.KeepAlive (p17);
				GC.KeepAlive (p18);
			}
		}

		/// <summary>
		/// Calls the Java copy method on this instance with a full set of 19 values and wraps the
		/// styling object it returns; the managed signature requires every value to be passed
		/// explicitly.
		/// </summary>
		[Register ("copy", "(Ljava/util/List;Ljava/util/List;ILjava/lang/Integer;Ljava/lang/Integer;ILjava/lang/String;Lcom/welrera/albevio/StoryGroupAnimation;IIILandroid/graphics/Typeface;Lkotlin/Pair;Ljava/lang/Integer;Ljava/lang/Integer;Ljava/lang/Integer;ZLcom/welrera/albevio/StoryGroupSize;Lcom/welrera/albevio/config/styling/group/StoryGroupViewFactory;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling;", "")]
		public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling Copy (global::System.Collections.Generic.IList<global::Java.Lang.Integer>? iconBorderColorSeen, global::System.Collections.Generic.IList<global::Java.Lang.Integer>? iconBorderColorNotSeen, int iconBackgroundColor, global::Java.Lang.Integer? p3, global::Java.Lang.Integer? p4, int _iconCornerRadius, string? iconThematicImageLabel, global::Com.Welrera.Albevio.StoryGroupAnimation? iconBorderAnimation, int pinIconColor, int titleSeenColor, int titleNotSeenColor, global::Android.Graphics.Typeface? titleTypeface, global::Kotlin.Pair? _titleTextSize, global::Java.Lang.Integer? p13, global::Java.Lang.Integer? p14, global::Java.Lang.Integer? p15, bool isTitleVisible, global::Com.Welrera.Albevio.StoryGroupSize? size, global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupViewFactory? groupViewFactory)
		{
			// The method name and JNI signature, joined by a dot, form the key that _members uses
			// to find and cache the Java method.
			const string __id = "copy.(Ljava/util/List;Ljava/util/List;ILjava/lang/Integer;Ljava/lang/Integer;ILjava/lang/String;Lcom/welrera/albevio/StoryGroupAnimation;IIILandroid/graphics/Typeface;Lkotlin/Pair;Ljava/lang/Integer;Ljava/lang/Integer;Ljava/lang/Integer;ZLcom/welrera/albevio/StoryGroupSize;Lcom/welrera/albevio/config/styling/group/StoryGroupViewFactory;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling;";
			// Creates the same three local references as the constructor, here for the two border
			// color lists and the label.
			IntPtr native_iconBorderColorSeen = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (iconBorderColorSeen);
			IntPtr native_iconBorderColorNotSeen = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (iconBorderColorNotSeen);
			IntPtr native_iconThematicImageLabel = JNIEnv.NewString (iconThematicImageLabel);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [19];
				__args [0] = new JniArgumentValue (native_iconBorderColorSeen);
				__args [1] = new JniArgumentValue (native_iconBorderColorNotSeen);
				__args [2] = new JniArgumentValue (iconBackgroundColor);
				__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue (_iconCornerRadius);
				__args [6] = new JniArgumentValue (native_iconThematicImageLabel);
				__args [7] = new JniArgumentValue ((iconBorderAnimation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) iconBorderAnimation).Handle);
				__args [8] = new JniArgumentValue (pinIconColor);
				__args [9] = new JniArgumentValue (titleSeenColor);
				__args [10] = new JniArgumentValue (titleNotSeenColor);
				__args [11] = new JniArgumentValue ((titleTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) titleTypeface).Handle);
				__args [12] = new JniArgumentValue ((_titleTextSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _titleTextSize).Handle);
				__args [13] = new JniArgumentValue ((p13 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p13).Handle);
				__args [14] = new JniArgumentValue ((p14 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p14).Handle);
				__args [15] = new JniArgumentValue ((p15 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p15).Handle);
				__args [16] = new JniArgumentValue (isTitleVisible);
				__args [17] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
				__args [18] = new JniArgumentValue ((groupViewFactory == null) ? IntPtr.Zero : groupViewFactory.Handle);
				// The call is non-virtual and targets this instance's Java object.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The returned wrapper owns the call's local reference; the ! is only for the
				// nullable checker.
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Cleanup mirrors the constructor: it deletes the three created references, then
				// keeps the twelve managed reference arguments alive until the call is over.
				JNIEnv.DeleteLocalRef (native_iconBorderColorSeen);
				JNIEnv.DeleteLocalRef (native_iconBorderColorNotSeen);
				JNIEnv.DeleteLocalRef (native_iconThematicImageLabel);
				GC.KeepAlive (iconBorderColorSeen);
				GC.KeepAlive (iconBorderColorNotSeen);
				GC.KeepAlive (p3);
				GC.KeepAlive (p4);
				GC.KeepAlive (iconBorderAnimation);
				GC.KeepAlive (titleTypeface);
				GC.KeepAlive (_titleTextSize);
				GC.KeepAlive (p13);
				GC.KeepAlive (p14);
				GC.KeepAlive (p15);
				GC.KeepAlive (size);
				GC.KeepAlive (groupViewFactory);
			}
		}
	}
}
