/*
 * Wraps a Java builder object so managed code can set story-group styling values through JNI one
 * call at a time, then call Build to get an AlbevioStoryGroupStyling wrapper. The public
 * constructor creates the Java builder. Each setter puts its single argument into a
 * JniArgumentValue and calls the Java method of the same name non-virtually through the shared
 * _members table. It then wraps the returned Java reference as a Builder, so calls can be chained.
 * All builder state lives in the Java object behind Handle; this class keeps nothing of its own
 * beyond the static _members, and this code imposes no order on the setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.Config.Styling.Group {
	public sealed partial class AlbevioStoryGroupStyling {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='AlbevioStoryGroupStyling.Builder']"
		[global::Android.Runtime.Register ("com/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder", DoNotGenerateAcw=true)]
		public sealed partial class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Binds the managed type to the JNI name of the nested Java class, where the $
			/// separates the outer and nested class names. Every member lookup and call below goes
			/// through this one static table, which all Builder instances share.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder", typeof (AlbevioStoryGroupStyling.Builder));

			/// <summary>
			/// Gives other code in this assembly the JNI class handle; new hides the inherited
			/// member of the same name so this type reports its own Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Lets the base Java.Lang.Object code reach the same _members table that the calls
			/// below use.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType both come from _members and tell the base class
			/// which Java class and managed type this wrapper stands for.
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
			/// Wraps an existing Java reference instead of creating a new builder; transfer says
			/// whether the wrapper takes ownership of that reference, and no Java constructor runs
			/// on this path.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welrera.albevio.config.styling.group']/class[@name='AlbevioStoryGroupStyling.Builder']/constructor[@name='AlbevioStoryGroupStyling.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call passes IntPtr.Zero, so Handle is normally zero here; if a handle
				// is already attached, the peer already has a Java object and no second one is
				// created.
				if (Handle != IntPtr.Zero)
					return;

				// Creation is split into three steps that must stay in this order.
				// StartCreateInstance makes the Java instance for the no-argument signature ()V,
				// SetHandle binds it to this wrapper, and FinishCreateInstance completes
				// construction with the same signature; null means there are no arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef makes this wrapper the owner of the local reference returned
				// above, so that reference must not be deleted separately.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Ends the chain by asking the Java builder for its styling object and wrapping the
			/// returned reference as an AlbevioStoryGroupStyling; no arguments are passed, so
			/// __args is null.
			/// </summary>
			[Register ("build", "()Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling Build ()
			{
				// The id joins the Java method name and its JNI signature with a dot; _members
				// looks the method up and caches it under this key, so the key must match the Java
				// method exactly.
				const string __id = "build.()Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the call's local reference to the wrapper that GetObject
				// returns, so nothing is left to release here; the trailing ! only satisfies the
				// nullable checker and does not test the value.
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Passes a view factory to the Java builder; a null factory is sent as a Java null.
			/// </summary>
			[Register ("setCustomGroupViewFactory", "(Lcom/welrera/albevio/config/styling/group/StoryGroupViewFactory;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetCustomGroupViewFactory (global::Com.Welrera.Albevio.Config.Styling.Group.StoryGroupViewFactory? factory)
			{
				const string __id = "setCustomGroupViewFactory.(Lcom/welrera/albevio/config/styling/group/StoryGroupViewFactory;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					// stackalloc places the single argument slot on the stack, which is why the
					// method is unsafe; the buffer lives only until the method returns.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((factory == null) ? IntPtr.Zero : factory.Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Runs in finally so that, even if the call throws, the managed factory cannot
					// be collected and its Java reference released while Java is still using its
					// handle.
					GC.KeepAlive (factory);
				}
			}

			/// <summary>
			/// Int setters pass their value straight through as a JNI int (signature I); they need
			/// no try/finally because nothing is allocated and no managed peer has to be kept
			/// alive.
			/// </summary>
			[Register ("setIconBackgroundColor", "(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconBackgroundColor (int color)
			{
				const string __id = "setIconBackgroundColor.(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (color);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Follows the same pattern as SetCustomGroupViewFactory, for an animation object.
			/// </summary>
			[Register ("setIconBorderAnimation", "(Lcom/welrera/albevio/StoryGroupAnimation;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconBorderAnimation (global::Com.Welrera.Albevio.StoryGroupAnimation? animation)
			{
				const string __id = "setIconBorderAnimation.(Lcom/welrera/albevio/StoryGroupAnimation;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The handle is read through Java.Lang.Object; null becomes IntPtr.Zero, which
					// Java sees as null.
					__args [0] = new JniArgumentValue ((animation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) animation).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (animation);
				}
			}

			/// <summary>
			/// Marshals a managed list of boxed Java integers into a Java List before the call.
			/// Unlike the object setters, the list handle here is a new local reference that this
			/// method creates and owns.
			/// </summary>
			[Register ("setIconBorderColorNotSeen", "(Ljava/util/List;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconBorderColorNotSeen (global::System.Collections.Generic.IList<global::Java.Lang.Integer>? colors)
			{
				const string __id = "setIconBorderColorNotSeen.(Ljava/util/List;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				// Created before the try, so the finally block runs only once the handle exists.
				IntPtr native_colors = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (colors);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_colors);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Deleting the local reference frees a JNI local slot; if Java stored the
					// list, it holds its own reference. KeepAlive then keeps the managed list
					// alive until the call is over.
					JNIEnv.DeleteLocalRef (native_colors);
					GC.KeepAlive (colors);
				}
			}

			/// <summary>
			/// Uses the same marshalling and cleanup as SetIconBorderColorNotSeen, for the
			/// seen-state border colors.
			/// </summary>
			[Register ("setIconBorderColorSeen", "(Ljava/util/List;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconBorderColorSeen (global::System.Collections.Generic.IList<global::Java.Lang.Integer>? colors)
			{
				const string __id = "setIconBorderColorSeen.(Ljava/util/List;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				IntPtr native_colors = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (colors);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_colors);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_colors);
					GC.KeepAlive (colors);
				}
			}

			/// <summary>
			/// Takes a plain int argument, like SetIconBackgroundColor; the managed side does no
			/// range check, so any int, including a negative one, reaches Java unchanged.
			/// </summary>
			[Register ("setIconCornerRadius", "(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconCornerRadius (int radius)
			{
				const string __id = "setIconCornerRadius.(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (radius);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Height is passed as a raw int with no managed-side validation.
			/// </summary>
			[Register ("setIconHeight", "(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconHeight (int height)
			{
				const string __id = "setIconHeight.(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (height);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Converts the label to a Java string for the call and releases that string
			/// afterwards.
			/// </summary>
			[Register ("setIconThematicImageLabel", "(Ljava/lang/String;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconThematicImageLabel (string? label)
			{
				const string __id = "setIconThematicImageLabel.(Ljava/lang/String;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				// NewString creates a new Java string local reference owned by this method; there
				// is no managed peer to keep alive, so the finally block only deletes the
				// reference.
				IntPtr native_label = JNIEnv.NewString (label);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_label);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_label);
				}
			}

			/// <summary>
			/// Width, like height, goes through unchecked as a JNI int.
			/// </summary>
			[Register ("setIconWidth", "(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetIconWidth (int width)
			{
				const string __id = "setIconWidth.(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (width);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// The color int passes as-is, the same as the other int color setters.
			/// </summary>
			[Register ("setPinIconColor", "(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetPinIconColor (int color)
			{
				const string __id = "setPinIconColor.(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (color);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Sends a size object; null is passed as Java null, and KeepAlive holds the managed
			/// size until the call returns.
			/// </summary>
			[Register ("setSize", "(Lcom/welrera/albevio/StoryGroupSize;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetSize (global::Com.Welrera.Albevio.StoryGroupSize? size)
			{
				const string __id = "setSize.(Lcom/welrera/albevio/StoryGroupSize;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (size);
				}
			}

			/// <summary>
			/// Takes a boxed Java Integer (signature Ljava/lang/Integer;) instead of an int, so
			/// passing null sends a Java null, which the int setters cannot express.
			/// </summary>
			[Register ("setTitleLineCount", "(Ljava/lang/Integer;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleLineCount (global::Java.Lang.Integer? p0)
			{
				const string __id = "setTitleLineCount.(Ljava/lang/Integer;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// Uses the same boxed Integer marshalling as SetTitleLineCount, for the maximum line
			/// count.
			/// </summary>
			[Register ("setTitleMaxLineCount", "(Ljava/lang/Integer;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleMaxLineCount (global::Java.Lang.Integer? p0)
			{
				const string __id = "setTitleMaxLineCount.(Ljava/lang/Integer;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// Uses the same boxed Integer marshalling for the minimum; this code does not compare
			/// it with the maximum, so any check on their order is left to Java.
			/// </summary>
			[Register ("setTitleMinLineCount", "(Ljava/lang/Integer;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleMinLineCount (global::Java.Lang.Integer? p0)
			{
				const string __id = "setTitleMinLineCount.(Ljava/lang/Integer;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// An int color setter with no try/finally, as for SetIconBackgroundColor.
			/// </summary>
			[Register ("setTitleNotSeenColor", "(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleNotSeenColor (int color)
			{
				const string __id = "setTitleNotSeenColor.(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (color);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Counterpart of SetTitleNotSeenColor for the seen state, marshalled the same way.
			/// </summary>
			[Register ("setTitleSeenColor", "(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleSeenColor (int color)
			{
				const string __id = "setTitleSeenColor.(I)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (color);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Passes a kotlin.Pair as a single object handle; its two values are not inspected or
			/// converted here.
			/// </summary>
			[Register ("setTitleTextSize", "(Lkotlin/Pair;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleTextSize (global::Kotlin.Pair? typeSizePair)
			{
				const string __id = "setTitleTextSize.(Lkotlin/Pair;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((typeSizePair == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeSizePair).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (typeSizePair);
				}
			}

			/// <summary>
			/// The Typeface is an Android Java object, passed by its handle and kept alive for the
			/// duration of the call.
			/// </summary>
			[Register ("setTitleTypeface", "(Landroid/graphics/Typeface;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleTypeface (global::Android.Graphics.Typeface? typeface)
			{
				const string __id = "setTitleTypeface.(Landroid/graphics/Typeface;)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((typeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeface).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					GC.KeepAlive (typeface);
				}
			}

			/// <summary>
			/// The bool maps to the JNI boolean type Z; like the int setters, this method needs no
			/// cleanup.
			/// </summary>
			[Register ("setTitleVisibility", "(Z)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;", "")]
			public unsafe global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder SetTitleVisibility (bool isVisible)
			{
				const string __id = "setTitleVisibility.(Z)Lcom/welrera/albevio/config/styling/group/AlbevioStoryGroupStyling$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isVisible);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Welrera.Albevio.Config.Styling.Group.AlbevioStoryGroupStyling.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}
	}
}
