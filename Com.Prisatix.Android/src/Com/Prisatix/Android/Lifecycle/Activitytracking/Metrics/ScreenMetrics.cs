/*
 * Wraps a Java screen-metrics class and its nested builder, so C# code can read four screen values
 * (density dpi, density factor, height and width) and build instances by chaining with-calls that
 * end in Build. Each public member looks up its Java method through the shared per-class _members
 * table, using an id made of the name and the signature, and invokes it on the object's JNI
 * handle. Any Java object that comes back is wrapped as a managed peer. In the other direction,
 * each static n_ method is the entry point Java calls when a managed subclass overrides a member.
 * It finds the managed peer for the Java this and calls the virtual member, through a cb_ delegate
 * that the handler named in the Register attribute creates on first use. ScreenMetrics has no
 * public constructor, so apart from subclasses, managed code gets instances from Builder.Build or
 * from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics", DoNotGenerateAcw=true)]
	public class ScreenMetrics : global::Java.Lang.Object {
		/// <summary>
		/// One peer-member table for the Java class, keyed by its JNI class name. Every instance
		/// call below resolves its "name.signature" id against this table, so the class name here
		/// must match the Java class exactly or no lookup can resolve.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics", typeof (ScreenMetrics));

		/// <summary>
		/// Raw JNI class handle, taken from the peer table; because it is internal, only this
		/// assembly can read it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this class's own table makes the base Java.Lang.Object machinery use
			// ScreenMetrics lookups rather than those of its parent.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this marks where this binding sits in the class
			// hierarchy, so the base type can tell a plain wrapper from a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type the peer table was built for; the instance invoke helpers compare
			// it with the runtime type of this.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether this wrapper takes
		/// over the given reference or leaves it with the caller.
		/// </summary>
		protected ScreenMetrics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Callback delegate, built on the first request and reused afterwards.
		/// </summary>
		static Delegate cb_getScreenDensityDpi;
#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute and called when native methods are registered
		/// for a managed subclass. The cast to _JniMarshal_PP_I fixes the shape: the JNI env and
		/// the Java this go in, and an int comes out.
		/// </summary>
		static Delegate GetGetScreenDensityDpiHandler ()
		{
			if (cb_getScreenDensityDpi == null)
				cb_getScreenDensityDpi = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetScreenDensityDpi);
			return cb_getScreenDensityDpi;
		}

		/// <summary>
		/// Java calls this when a subclass's getScreenDensityDpi runs natively. It finds the
		/// managed peer for native__this with DoNotTransfer, because Java still owns that
		/// reference, and then reads the virtual property, so a C# override supplies the value.
		/// </summary>
		static int n_GetScreenDensityDpi (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ScreenDensityDpi;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/method[@name='getScreenDensityDpi' and count(parameter)=0]"
		public virtual unsafe int ScreenDensityDpi {
			[Register ("getScreenDensityDpi", "()I", "GetGetScreenDensityDpiHandler")]
			get {
				const string __id = "getScreenDensityDpi.()I";
		
				try {
					// When this is a managed subclass, the helper calls the Java method
					// non-virtually, so an override that calls base does not loop back through
					// n_GetScreenDensityDpi.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the density-factor getter; it follows the same first-use pattern as
		/// the dpi one.
		/// </summary>
		static Delegate cb_getScreenDensityFactor;
#pragma warning disable 0169
		static Delegate GetGetScreenDensityFactorHandler ()
		{
			// _JniMarshal_PP_F differs from the int getters only in returning a float.
			if (cb_getScreenDensityFactor == null)
				cb_getScreenDensityFactor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetScreenDensityFactor);
			return cb_getScreenDensityFactor;
		}

		static float n_GetScreenDensityFactor (IntPtr jnienv, IntPtr native__this)
		{
			// Same peer lookup as the dpi callback; the float read from the virtual property is
			// returned to Java unchanged.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ScreenDensityFactor;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/method[@name='getScreenDensityFactor' and count(parameter)=0]"
		public virtual unsafe float ScreenDensityFactor {
			[Register ("getScreenDensityFactor", "()F", "GetGetScreenDensityFactorHandler")]
			get {
				// ()F means no arguments and a float result, which is why the single-precision
				// invoke helper is used below.
				const string __id = "getScreenDensityFactor.()F";
		
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getScreenHeight;
#pragma warning disable 0169
		static Delegate GetGetScreenHeightHandler ()
		{
			// Built on first use, like the other handlers; the int shape matches the height
			// getter.
			if (cb_getScreenHeight == null)
				cb_getScreenHeight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetScreenHeight);
			return cb_getScreenHeight;
		}

		static int n_GetScreenHeight (IntPtr jnienv, IntPtr native__this)
		{
			// Reads the virtual ScreenHeight, so a managed override answers Java's
			// getScreenHeight.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ScreenHeight;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/method[@name='getScreenHeight' and count(parameter)=0]"
		public virtual unsafe int ScreenHeight {
			[Register ("getScreenHeight", "()I", "GetGetScreenHeightHandler")]
			get {
				const string __id = "getScreenHeight.()I";
		
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getScreenWidth;
#pragma warning disable 0169
		static Delegate GetGetScreenWidthHandler ()
		{
			// Built on first use, like the other handlers; the int shape matches the width getter.
			if (cb_getScreenWidth == null)
				cb_getScreenWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetScreenWidth);
			return cb_getScreenWidth;
		}

		static int n_GetScreenWidth (IntPtr jnienv, IntPtr native__this)
		{
			// Reads the virtual ScreenWidth, so a managed override answers Java's getScreenWidth.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ScreenWidth;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/method[@name='getScreenWidth' and count(parameter)=0]"
		public virtual unsafe int ScreenWidth {
			[Register ("getScreenWidth", "()I", "GetGetScreenWidthHandler")]
			get {
				const string __id = "getScreenWidth.()I";
		
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/class[@name='Builder']"
		[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// A separate peer table for the nested Java class, whose JNI name puts $ between the
			/// outer and inner class. Builder calls resolve only against this table, not against
			/// the outer one.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder", typeof (Builder));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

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
			/// Used to wrap Java builder objects that already exist, such as those the with-methods
			/// return.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/class[@name='Builder']/constructor[@name='ScreenMetrics.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero handle means a Java object already exists for this peer, for example
				// when Java built it and the managed side is being attached, so a second object is
				// not created.
				if (Handle != IntPtr.Zero)
					return;

				// ()V is the Java constructor that takes no arguments.
				const string __id = "()V";
				try {
					// Creates the Java object for the runtime type, so a managed subclass gets its
					// own Java class rather than the plain builder.
					var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
					// For a managed subclass, the Java constructor runs in FinishCreateInstance,
					// after this handle is set, so callbacks made during construction can find the
					// peer. TransferLocalRef lets the wrapper take over the local reference.
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PP_L returns an object handle rather than a primitive.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// ToLocalJniHandle gives Java a new local reference to the built object; a null
				// result becomes a zero handle, which Java reads as null.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/class[@name='Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics;", "GetBuildHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics? Build ()
			{
				// The signature takes no arguments and returns a ScreenMetrics object.
				const string __id = "build.()Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics;";

				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Takes over the returned local reference and wraps it as a ScreenMetrics; a
					// zero handle gives null, which is why the return type is nullable.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate cb_withScreenDensityDpi_I;
#pragma warning disable 0169
			static Delegate GetWithScreenDensityDpi_IHandler ()
			{
				// _JniMarshal_PPI_L adds one int parameter after the env and the this handle, and
				// returns an object handle.
				if (cb_withScreenDensityDpi_I == null)
					cb_withScreenDensityDpi_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_WithScreenDensityDpi_I);
				return cb_withScreenDensityDpi_I;
			}

			static IntPtr n_WithScreenDensityDpi_I (IntPtr jnienv, IntPtr native__this, int screenDensityDpi)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The int arrives as a plain JNI value and goes straight to the virtual method,
				// whose Builder result is handed back to Java as a new local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithScreenDensityDpi (screenDensityDpi));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/class[@name='Builder']/method[@name='withScreenDensityDpi' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withScreenDensityDpi", "(I)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;", "GetWithScreenDensityDpi_IHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder? WithScreenDensityDpi (int screenDensityDpi)
			{
				const string __id = "withScreenDensityDpi.(I)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;";

				// One argument slot on the stack, released when the method returns; the slot count
				// must equal the parameter count in the signature.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (screenDensityDpi);
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Each with-method returns a Builder wrapper, and that return value is what
					// lets calls chain into Build.
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate cb_withScreenDensityFactor_F;
#pragma warning disable 0169
			static Delegate GetWithScreenDensityFactor_FHandler ()
			{
				// _JniMarshal_PPF_L takes a float parameter, matching (F) in the Register
				// signature.
				if (cb_withScreenDensityFactor_F == null)
					cb_withScreenDensityFactor_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_L) n_WithScreenDensityFactor_F);
				return cb_withScreenDensityFactor_F;
			}

			static IntPtr n_WithScreenDensityFactor_F (IntPtr jnienv, IntPtr native__this, float screenDensityFactor)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The float is passed through as it is; the Builder result goes back to Java as a
				// local reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithScreenDensityFactor (screenDensityFactor));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/class[@name='Builder']/method[@name='withScreenDensityFactor' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("withScreenDensityFactor", "(F)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;", "GetWithScreenDensityFactor_FHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder? WithScreenDensityFactor (float screenDensityFactor)
			{
				const string __id = "withScreenDensityFactor.(F)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;";

				var __args = stackalloc JniArgumentValue [1];
				// The float is stored in the single slot; (F) in the id tells Java to read it as
				// single precision.
				__args [0] = new JniArgumentValue (screenDensityFactor);
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate cb_withScreenHeight_I;
#pragma warning disable 0169
			static Delegate GetWithScreenHeight_IHandler ()
			{
				// Reuses the int-parameter shape that the dpi setter also uses.
				if (cb_withScreenHeight_I == null)
					cb_withScreenHeight_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_WithScreenHeight_I);
				return cb_withScreenHeight_I;
			}

			static IntPtr n_WithScreenHeight_I (IntPtr jnienv, IntPtr native__this, int screenHeight)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Forwards the height to the virtual method and returns its Builder to Java.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithScreenHeight (screenHeight));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/class[@name='Builder']/method[@name='withScreenHeight' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withScreenHeight", "(I)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;", "GetWithScreenHeight_IHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder? WithScreenHeight (int screenHeight)
			{
				const string __id = "withScreenHeight.(I)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;";

				var __args = stackalloc JniArgumentValue [1];
				// The height is passed by value in the one slot.
				__args [0] = new JniArgumentValue (screenHeight);
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate cb_withScreenWidth_I;
#pragma warning disable 0169
			static Delegate GetWithScreenWidth_IHandler ()
			{
				// Reuses the int-parameter shape that the dpi and height setters also use.
				if (cb_withScreenWidth_I == null)
					cb_withScreenWidth_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_WithScreenWidth_I);
				return cb_withScreenWidth_I;
			}

			static IntPtr n_WithScreenWidth_I (IntPtr jnienv, IntPtr native__this, int screenWidth)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Forwards the width to the virtual method and returns its Builder to Java.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithScreenWidth (screenWidth));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle.activitytracking.metrics']/class[@name='ScreenMetrics']/class[@name='Builder']/method[@name='withScreenWidth' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withScreenWidth", "(I)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;", "GetWithScreenWidth_IHandler")]
			public virtual unsafe global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder? WithScreenWidth (int screenWidth)
			{
				const string __id = "withScreenWidth.(I)Lcom/prisatix/android/lifecycle/activitytracking/metrics/ScreenMetrics$Builder;";

				var __args = stackalloc JniArgumentValue [1];
				// The width is passed by value in the one slot.
				__args [0] = new JniArgumentValue (screenWidth);
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Activitytracking.Metrics.ScreenMetrics.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}
}
