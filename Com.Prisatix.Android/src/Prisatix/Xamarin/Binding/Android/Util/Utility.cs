/*
 * Exposes the static helpers of the Java Utility class to managed code, each Java overload or
 * getter as one managed wrapper. Wrappers that take arguments place them as JNI values in a
 * stack-allocated array in parameter order and call the static method through the shared _members
 * table by name and JNI signature. The result is converted back while taking ownership of the
 * returned local reference. Strings, maps and streams converted for arguments are local references
 * deleted in finally blocks, and managed wrappers passed in are kept alive with GC.KeepAlive until
 * the call returns. Apart from the peer table, the managed side keeps no state.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/util/Utility", DoNotGenerateAcw=true)]
	public class Utility : global::Java.Lang.Object {
		/// <summary>
		/// Peer table for the Java Utility class; every static call below looks up its method
		/// through it by the name-and-signature id string.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/util/Utility", typeof (Utility));

		/// <summary>
		/// Handle of the Java class from the peer table; it is internal, so other types in this
		/// assembly can use it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Both this and ThresholdType come from the same peer table, so they always name the
			// Java Utility class and this managed type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Utility object; transfer tells the base whether this wrapper
		/// takes over the reference.
		/// </summary>
		protected Utility (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/constructor[@name='Utility' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Utility () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java peer already exists, so no second Java object is created
			// for this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			// The Java object is created for the runtime type and its local reference is handed
			// over with TransferLocalRef before FinishCreateInstance runs the "()V" constructor.
			var __rm = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='getCPUInfo' and count(parameter)=0]"
		public static unsafe string CPUInfo {
			[global::Android.Runtime.Register ("getCPUInfo", "()Ljava/lang/String;", "")]
			get {
				// Nothing is cached here; every read of CPUInfo makes a new static Java call.
				const string __id = "getCPUInfo.()Ljava/lang/String;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// The returned java.lang.String local reference is converted to a managed
					// string, and TransferLocalRef passes ownership so GetString frees it.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='getEventSeqNum' and count(parameter)=0]"
		public static unsafe int EventSeqNum {
			[global::Android.Runtime.Register ("getEventSeqNum", "()I", "")]
			get {
				const string __id = "getEventSeqNum.()I";
				try {
					// The Java int maps directly onto the C# int, so no conversion step follows;
					// like the other getters, each read is a fresh call.
					var __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='isIsolatedProcess' and count(parameter)=0]"
		public static unsafe bool IsIsolatedProcess {
			[global::Android.Runtime.Register ("isIsolatedProcess", "()Z", "")]
			get {
				const string __id = "isIsolatedProcess.()Z";
				try {
					// A Java boolean, "Z" in the signature, comes back directly as a C# bool.
					var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='getNextTagId' and count(parameter)=0]"
		public static unsafe long NextTagId {
			[global::Android.Runtime.Register ("getNextTagId", "()J", "")]
			get {
				const string __id = "getNextTagId.()J";
				try {
					// "J" in the signature is the 64-bit Java long, matching the C# long returned
					// here.
					var __rm = _members.StaticMethods.InvokeInt64Method (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='getAppTargetSdk' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getAppTargetSdk", "(Landroid/content/Context;)I", "")]
		public static unsafe int GetAppTargetSdk (global::Android.Content.Context? context)
		{
			const string __id = "getAppTargetSdk.(Landroid/content/Context;)I";
			try {
				// One slot for the single reference argument, on the stack so no heap array is
				// allocated per call.
				var __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a null Java reference; otherwise the wrapper's
				// underlying handle is passed.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				// Keeps the managed context reachable until after the call, so its handle cannot
				// be finalized while Java is still using it.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='isValidEventName' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("isValidEventName", "(Ljava/lang/String;I)Z", "")]
		public static unsafe bool IsValidEventName (string? eventName, int maxLen)
		{
			// A local Java string is created for the name before the try, so it is deleted in
			// finally whether the call returns or throws.
			IntPtr native_eventName = JNIEnv.NewString (eventName);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventName);
				// maxLen fills the second slot as a Java int, matching the "I" after the string in
				// the signature.
				__args [1] = new JniArgumentValue (maxLen);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("isValidEventName.(Ljava/lang/String;I)Z", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_eventName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='parseFloat' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[global::Android.Runtime.Register ("parseFloat", "(Ljava/lang/String;Ljava/lang/String;FF)Ljava/lang/Float;", "")]
		public static unsafe global::Java.Lang.Float ParseFloat (string? floatName, string? floatStr, float lowerLimit, float upperLimit)
		{
			// Both strings are converted before the try, so both local references are freed in
			// finally after the call.
			IntPtr native_floatName = JNIEnv.NewString (floatName);
			IntPtr native_floatStr = JNIEnv.NewString (floatStr);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_floatName);
				__args [1] = new JniArgumentValue (native_floatStr);
				// The two float limits follow the strings, in the order of the "FF" part of the
				// signature.
				__args [2] = new JniArgumentValue (lowerLimit);
				__args [3] = new JniArgumentValue (upperLimit);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("parseFloat.(Ljava/lang/String;Ljava/lang/String;FF)Ljava/lang/Float;", __args);
				// The result is a java.lang.Float wrapper rather than a C# float, and it takes
				// over the returned local reference; the ! only silences the nullable warning and
				// adds no runtime check.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_floatName);
				JNIEnv.DeleteLocalRef (native_floatStr);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='parseInt' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[global::Android.Runtime.Register ("parseInt", "(Ljava/lang/String;Ljava/lang/String;III)I", "")]
		public static unsafe int ParseInt (string? debugName, string? value, int lowerLimit, int upperLimit, int defaultValue)
		{
			// debugName and value become local Java strings that the finally block deletes.
			IntPtr native_debugName = JNIEnv.NewString (debugName);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				// Slots follow parameter order; for ParseInt("retries", "3", 0, 10, 5), slot 0
				// holds the name string, slot 1 the value string, and slots 2 to 4 hold 0, 10 and
				// 5 as Java ints.
				var __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_debugName);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (lowerLimit);
				__args [3] = new JniArgumentValue (upperLimit);
				__args [4] = new JniArgumentValue (defaultValue);
				// The id includes the full signature because four Java parseInt overloads are
				// bound here and the name alone would not pick one.
				var __rm = _members.StaticMethods.InvokeInt32Method ("parseInt.(Ljava/lang/String;Ljava/lang/String;III)I", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_debugName);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='parseInt' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='boolean']]"
		[global::Android.Runtime.Register ("parseInt", "(Ljava/lang/String;Ljava/lang/String;IIIZ)I", "")]
		public static unsafe int ParseInt (string? debugName, string? value, int lowerLimit, int upperLimit, int defaultValue, bool useDefaultValueForExceededLimit)
		{
			// Same string handling as the five-argument overload; only the trailing boolean is
			// added.
			IntPtr native_debugName = JNIEnv.NewString (debugName);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				var __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_debugName);
				__args [1] = new JniArgumentValue (native_value);
				__args [2] = new JniArgumentValue (lowerLimit);
				__args [3] = new JniArgumentValue (upperLimit);
				__args [4] = new JniArgumentValue (defaultValue);
				// The extra boolean goes in slot 5, matching the "Z" that selects the
				// six-parameter Java overload.
				__args [5] = new JniArgumentValue (useDefaultValueForExceededLimit);
				var __rm = _members.StaticMethods.InvokeInt32Method ("parseInt.(Ljava/lang/String;Ljava/lang/String;IIIZ)I", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_debugName);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='parseInt' and count(parameter)=5 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[global::Android.Runtime.Register ("parseInt", "(Ljava/util/Map;Ljava/lang/String;III)I", "")]
		public static unsafe int ParseInt (global::System.Collections.Generic.IDictionary<string, string>? map, string? key, int lowerLimit, int upperLimit, int defaultValue)
		{
			// The managed dictionary is turned into a local reference to a java.util.Map, which
			// this method deletes in finally along with the key string.
			IntPtr native_map = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (map);
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				var __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_map);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (lowerLimit);
				__args [3] = new JniArgumentValue (upperLimit);
				__args [4] = new JniArgumentValue (defaultValue);
				// The "(Ljava/util/Map;...)" id selects the map-based overload instead of the one
				// taking two strings.
				var __rm = _members.StaticMethods.InvokeInt32Method ("parseInt.(Ljava/util/Map;Ljava/lang/String;III)I", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_map);
				JNIEnv.DeleteLocalRef (native_key);
				// Keeps the dictionary reachable until the Java call has finished with the Map
				// made from it.
				GC.KeepAlive (map);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='parseInt' and count(parameter)=6 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='boolean']]"
		[global::Android.Runtime.Register ("parseInt", "(Ljava/util/Map;Ljava/lang/String;IIIZ)I", "")]
		public static unsafe int ParseInt (global::System.Collections.Generic.IDictionary<string, string>? map, string? key, int lowerLimit, int upperLimit, int defaultValue, bool useDefaultValueForExceededLimit)
		{
			// Converted the same way as in the five-argument map overload; the finally block
			// deletes both local references.
			IntPtr native_map = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (map);
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				var __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_map);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (lowerLimit);
				__args [3] = new JniArgumentValue (upperLimit);
				__args [4] = new JniArgumentValue (defaultValue);
				// The boolean is the sixth value, matching the trailing "Z" of this overload's
				// signature.
				__args [5] = new JniArgumentValue (useDefaultValueForExceededLimit);
				var __rm = _members.StaticMethods.InvokeInt32Method ("parseInt.(Ljava/util/Map;Ljava/lang/String;IIIZ)I", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_map);
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (map);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='parseKeyValueString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("parseKeyValueString", "(Ljava/lang/String;)Ljava/util/Map;", "")]
		public static unsafe global::System.Collections.Generic.IDictionary<string, string>? ParseKeyValueString (string? keyValueString)
		{
			// The input string becomes a local Java reference freed in finally after the call.
			IntPtr native_keyValueString = JNIEnv.NewString (keyValueString);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_keyValueString);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("parseKeyValueString.(Ljava/lang/String;)Ljava/util/Map;", __args);
				// The returned java.util.Map is wrapped as a managed dictionary that takes over
				// the local reference; the ! only silences the nullable warning, and the return
				// type stays nullable.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_keyValueString);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='parseLong' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long'] and parameter[4][@type='long']]"
		[global::Android.Runtime.Register ("parseLong", "(Ljava/lang/String;Ljava/lang/String;JJ)Ljava/lang/Long;", "")]
		public static unsafe global::Java.Lang.Long ParseLong (string? longName, string? longStr, long lowerLimit, long upperLimit)
		{
			// Both strings are converted before the try so both local references are freed in
			// finally.
			IntPtr native_longName = JNIEnv.NewString (longName);
			IntPtr native_longStr = JNIEnv.NewString (longStr);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_longName);
				__args [1] = new JniArgumentValue (native_longStr);
				// The limits are passed as 64-bit Java longs, matching the "JJ" in the signature.
				__args [2] = new JniArgumentValue (lowerLimit);
				__args [3] = new JniArgumentValue (upperLimit);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("parseLong.(Ljava/lang/String;Ljava/lang/String;JJ)Ljava/lang/Long;", __args);
				// The result is a java.lang.Long wrapper that takes over the returned local
				// reference, not a C# long.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_longName);
				JNIEnv.DeleteLocalRef (native_longStr);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='readStream' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
		[global::Android.Runtime.Register ("readStream", "(Ljava/io/InputStream;)[B", "")]
		public static unsafe byte[] ReadStream (global::System.IO.Stream? @is)
		{
			// The managed Stream is adapted to a local reference to a java.io.InputStream;
			// deleting that reference in finally frees only the reference.
			IntPtr native__is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native__is);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("readStream.(Ljava/io/InputStream;)[B", __args);
				// The returned Java byte array becomes a managed byte[], with ownership of the
				// local reference passed to GetArray.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native__is);
				// Keeps the managed Stream reachable until the Java call has returned, since the
				// adapter handle depends on it.
				GC.KeepAlive (@is);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='resetEventSeqNum' and count(parameter)=0]"
		[global::Android.Runtime.Register ("resetEventSeqNum", "()V", "")]
		public static unsafe void ResetEventSeqNum ()
		{
			const string __id = "resetEventSeqNum.()V";
			try {
				// No arguments, so null is passed in place of an argument array.
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='truncateString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("truncateString", "(Ljava/lang/String;I)Ljava/lang/String;", "")]
		public static unsafe string? TruncateString (string? value, int maxLen)
		{
			// The input string is a local reference deleted in finally; maxLen is sent as a Java
			// int in slot 1.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_value);
				__args [1] = new JniArgumentValue (maxLen);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("truncateString.(Ljava/lang/String;I)Ljava/lang/String;", __args);
				// The result's local reference is handed to GetString, and the return type is
				// nullable.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='truncateWebRequest' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("truncateWebRequest", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? TruncateWebRequest (string? url)
		{
			// One string in and one string out; the argument's local reference is freed in
			// finally.
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_url);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("truncateWebRequest.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='urlEncode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("urlEncode", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? UrlEncode (string? data)
		{
			// Same pattern as TruncateWebRequest, with only the Java method name in the id
			// differing.
			IntPtr native_data = JNIEnv.NewString (data);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("urlEncode.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='zlogD' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("zlogD", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void ZlogD (string? logTag, string? logMessage)
		{
			// Tag and message become local Java strings freed in finally; the Java method is void,
			// so there is no result to convert.
			IntPtr native_logTag = JNIEnv.NewString (logTag);
			IntPtr native_logMessage = JNIEnv.NewString (logMessage);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_logTag);
				__args [1] = new JniArgumentValue (native_logMessage);
				_members.StaticMethods.InvokeVoidMethod ("zlogD.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_logTag);
				JNIEnv.DeleteLocalRef (native_logMessage);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='zlogD' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register ("zlogD", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public static unsafe void ZlogD (string? logTag, string? logMessage, global::Java.Lang.Throwable? e)
		{
			IntPtr native_logTag = JNIEnv.NewString (logTag);
			IntPtr native_logMessage = JNIEnv.NewString (logMessage);
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_logTag);
				__args [1] = new JniArgumentValue (native_logMessage);
				// A null throwable is sent as a null Java reference; otherwise the wrapper's
				// handle is passed and kept alive by GC.KeepAlive below.
				__args [2] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
				_members.StaticMethods.InvokeVoidMethod ("zlogD.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_logTag);
				JNIEnv.DeleteLocalRef (native_logMessage);
				GC.KeepAlive (e);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='zlogE' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("zlogE", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void ZlogE (string? logTag, string? logMessage)
		{
			// Same marshalling as the two-argument ZlogD; only the Java method name in the id
			// string differs.
			IntPtr native_logTag = JNIEnv.NewString (logTag);
			IntPtr native_logMessage = JNIEnv.NewString (logMessage);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_logTag);
				__args [1] = new JniArgumentValue (native_logMessage);
				_members.StaticMethods.InvokeVoidMethod ("zlogE.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_logTag);
				JNIEnv.DeleteLocalRef (native_logMessage);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='zlogE' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register ("zlogE", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public static unsafe void ZlogE (string? logTag, string? logMessage, global::Java.Lang.Throwable? e)
		{
			IntPtr native_logTag = JNIEnv.NewString (logTag);
			IntPtr native_logMessage = JNIEnv.NewString (logMessage);
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_logTag);
				__args [1] = new JniArgumentValue (native_logMessage);
				// Null handling matches ZlogD: a null throwable becomes a null reference, and a
				// non-null one is kept alive until the call ends.
				__args [2] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
				_members.StaticMethods.InvokeVoidMethod ("zlogE.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_logTag);
				JNIEnv.DeleteLocalRef (native_logMessage);
				GC.KeepAlive (e);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='zlogI' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("zlogI", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void ZlogI (string? logTag, string? logMessage)
		{
			// Two local strings are created and freed in finally, as in the other two-argument log
			// wrappers.
			IntPtr native_logTag = JNIEnv.NewString (logTag);
			IntPtr native_logMessage = JNIEnv.NewString (logMessage);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_logTag);
				__args [1] = new JniArgumentValue (native_logMessage);
				_members.StaticMethods.InvokeVoidMethod ("zlogI.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_logTag);
				JNIEnv.DeleteLocalRef (native_logMessage);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='Utility']/method[@name='zlogW' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("zlogW", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void ZlogW (string? logTag, string? logMessage)
		{
			// Same shape as ZlogI; the id string names the zlogW Java method.
			IntPtr native_logTag = JNIEnv.NewString (logTag);
			IntPtr native_logMessage = JNIEnv.NewString (logMessage);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_logTag);
				__args [1] = new JniArgumentValue (native_logMessage);
				_members.StaticMethods.InvokeVoidMethod ("zlogW.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_logTag);
				JNIEnv.DeleteLocalRef (native_logMessage);
			}
		}

	}
}
