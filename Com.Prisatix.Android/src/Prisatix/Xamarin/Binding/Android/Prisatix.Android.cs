/*
 * Gives managed code access to three Java classes: a record of an error, an enum of event kinds,
 * and a holder of shared constants and static flags. Each type has its own static JniPeerMembers
 * table, built from the Java class name, and every property and method goes through it. Each
 * access passes a "name.descriptor" string that the JNI layer resolves to a Java field or method.
 * Strings cross the boundary as JNI local references that are created just before a call and
 * deleted in a finally block. Constructors keep a fixed order: skip if a Java object is already
 * bound, start creation, bind the handle, then finish creation.
 */
using Android.Runtime;

using System;

using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android
{
    /// <summary>
    /// With DoNotGenerateAcw set, no new Java class is produced for this type, so the managed class
    /// maps onto the existing Java class named in the attribute. Its field properties are protected
    /// and reach the Java fields directly, without calling any getter or setter.
    /// </summary>
    [Register("com/prisatix/android/agent/ErrorSegment", DoNotGenerateAcw = true)]
    public class ErrorSegment : CustomSegment
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='ErrorSegment']/field[@name='exceptionName']"
        [Register("exceptionName")]
        protected string ExceptionName
        {
            // The getter reads the Java String field as a local reference. GetString with
            // TransferLocalRef turns it into a managed string and takes ownership of that
            // reference, so the caller has nothing to release.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("exceptionName.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                // NewString makes a Java copy of the managed string and returns a local reference.
                // That reference stays valid only until it is deleted below.
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    // Storing the reference into the Java field gives the Java object its own hold
                    // on the string, so the temporary local reference is no longer needed
                    // afterwards.
                    _members.InstanceFields.SetValue("exceptionName.Ljava/lang/String;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    // Deleting in finally frees the local reference even if SetValue throws.
                    // Repeated writes without this would fill the thread's JNI local reference
                    // table.
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='ErrorSegment']/field[@name='forwardToGrail']"
        [Register("forwardToGrail")]
        protected bool ForwardToGrail
        {
            // The "Z" descriptor is the JNI boolean type. Values pass as primitives in both
            // directions, so there is no reference to create or free.
            get { return _members.InstanceFields.GetBooleanValue("forwardToGrail.Z", this); }
            set { _members.InstanceFields.SetValue("forwardToGrail.Z", this, value); }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='ErrorSegment']/field[@name='platformType']"
        [Register("platformType")]
        protected string PlatformType
        {
            // Uses the same read-and-release pattern as ExceptionName. The descriptor after the
            // dot must match the Java field's type exactly, or the field lookup fails at run time.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("platformType.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("platformType.Ljava/lang/String;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='ErrorSegment']/field[@name='reason']"
        [Register("reason")]
        protected string Reason
        {
            // Works the same as the other String fields; a value written here is visible to Java
            // code that reads the same field on this object.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("reason.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("reason.Ljava/lang/String;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='ErrorSegment']/field[@name='stacktrace']"
        [Register("stacktrace")]
        protected string Stacktrace
        {
            // Works the same as the other String fields. The whole stack trace crosses JNI as one
            // string on every read or write, so a long trace costs a full copy each time.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("stacktrace.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("stacktrace.Ljava/lang/String;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// One table per managed type, shared by every instance. It resolves the encoded member
        /// strings against this Java class. typeof(ErrorSegment) ties the table to this managed
        /// peer type, and ThresholdType reports that type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/agent/ErrorSegment", typeof(ErrorSegment));

        /// <summary>
        /// Gives other managed code the JNI class handle for the Java class without going through
        /// an instance.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            // Returning this type's table makes inherited code resolve members against this Java
            // class rather than the base class.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // The base class compares ThresholdClass and ThresholdType with the instance's runtime
            // type. That tells it whether the object is exactly this class or a managed subclass.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists instead of creating one. transfer says whether
        /// this peer takes ownership of javaReference.
        /// </summary>
        protected ErrorSegment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The Register descriptor and the constant signature must list the same eleven parameters
        /// in the same order as the args slots filled below. A mismatch makes the constructor
        /// lookup fail at run time.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;ILcom/prisatix/android/agent/EventType;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JLcom/prisatix/android/agent/data/Session;ILjava/lang/String;Z)V", "")]
        protected unsafe ErrorSegment(string name, int type, EventType eventType, string exceptionName, string reason, string stacktrace, long parentTagId, global::Prisatix.Xamarin.Binding.Android.Data.Session session, int serverId, string platformType, bool forwardToGrail) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;ILcom/prisatix/android/agent/EventType;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JLcom/prisatix/android/agent/data/Session;ILjava/lang/String;Z)V";

            // Handle is nonzero only when a Java object is already bound to this peer. In that
            // case no second Java instance is created and the arguments are ignored.
            if (Handle != IntPtr.Zero)
                return;

            // All five strings are converted before the try block so that the single finally block
            // can release each of them.
            IntPtr native_name = JNIEnv.NewString(name);
            IntPtr native_exceptionName = JNIEnv.NewString(exceptionName);
            IntPtr native_reason = JNIEnv.NewString(reason);
            IntPtr native_stacktrace = JNIEnv.NewString(stacktrace);
            IntPtr native_platformType = JNIEnv.NewString(platformType);
            try
            {
                // Eleven stack slots, one per descriptor parameter in order. For example, slot 2
                // holds the EventType reference and slot 6 holds the long parentTagId.
                JniArgumentValue* args = stackalloc JniArgumentValue[11];
                args[0] = new JniArgumentValue(native_name);
                args[1] = new JniArgumentValue(type);
                // A null enum argument is passed to Java as a null reference instead of raising an
                // exception on the managed side.
                args[2] = new JniArgumentValue(eventType == null ? IntPtr.Zero : eventType.Handle);
                args[3] = new JniArgumentValue(native_exceptionName);
                args[4] = new JniArgumentValue(native_reason);
                args[5] = new JniArgumentValue(native_stacktrace);
                args[6] = new JniArgumentValue(parentTagId);
                args[7] = new JniArgumentValue(session == null ? IntPtr.Zero : session.Handle);
                args[8] = new JniArgumentValue(serverId);
                args[9] = new JniArgumentValue(native_platformType);
                args[10] = new JniArgumentValue(forwardToGrail);
                // Passing GetType() rather than typeof(ErrorSegment) lets creation depend on the
                // actual runtime type when a managed subclass is being constructed.
                JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                // The handle must be bound to this peer between StartCreateInstance and
                // FinishCreateInstance. FinishCreateInstance receives this object, so the binding
                // has to be done first.
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // All five string references are freed whether creation succeeds or throws. Null
                // strings still go through NewString and DeleteLocalRef here.
                JNIEnv.DeleteLocalRef(native_name);
                JNIEnv.DeleteLocalRef(native_exceptionName);
                JNIEnv.DeleteLocalRef(native_reason);
                JNIEnv.DeleteLocalRef(native_stacktrace);
                JNIEnv.DeleteLocalRef(native_platformType);
                // KeepAlive keeps the managed peers reachable until the Java constructor has
                // returned. Without it, their handles in args could be released while the call is
                // still using them.
                GC.KeepAlive(eventType);
                GC.KeepAlive(session);
            }
        }

        /// <summary>
        /// A shorter overload without the int type and EventType arguments. It has nine parameters,
        /// and the signature and args slots must match them one to one.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JLcom/prisatix/android/agent/data/Session;ILjava/lang/String;Z)V", "")]
        protected unsafe ErrorSegment(string name, string exceptionName, string reason, string stacktrace, long parentTagId, global::Prisatix.Xamarin.Binding.Android.Data.Session session, int serverId, string platformType, bool forwardToGrail) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JLcom/prisatix/android/agent/data/Session;ILjava/lang/String;Z)V";

            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_name = JNIEnv.NewString(name);
            IntPtr native_exceptionName = JNIEnv.NewString(exceptionName);
            IntPtr native_reason = JNIEnv.NewString(reason);
            IntPtr native_stacktrace = JNIEnv.NewString(stacktrace);
            IntPtr native_platformType = JNIEnv.NewString(platformType);
            try
            {
                // Nine slots in descriptor order. Compared with the longer constructor, the long
                // parentTagId moves to slot 4 and the Session to slot 5.
                JniArgumentValue* args = stackalloc JniArgumentValue[9];
                args[0] = new JniArgumentValue(native_name);
                args[1] = new JniArgumentValue(native_exceptionName);
                args[2] = new JniArgumentValue(native_reason);
                args[3] = new JniArgumentValue(native_stacktrace);
                args[4] = new JniArgumentValue(parentTagId);
                args[5] = new JniArgumentValue(session == null ? IntPtr.Zero : session.Handle);
                args[6] = new JniArgumentValue(serverId);
                args[7] = new JniArgumentValue(native_platformType);
                args[8] = new JniArgumentValue(forwardToGrail);
                JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
                JNIEnv.DeleteLocalRef(native_exceptionName);
                JNIEnv.DeleteLocalRef(native_reason);
                JNIEnv.DeleteLocalRef(native_stacktrace);
                JNIEnv.DeleteLocalRef(native_platformType);
                // Only the Session is kept alive, because it is the only managed peer whose handle
                // this overload passes.
                GC.KeepAlive(session);
            }
        }
    }

    /// <summary>
    /// Wraps a Java enum. It is sealed, and its only constructor is internal, so managed code
    /// cannot create new values; it can only obtain the Java constants.
    /// </summary>
    [Register("com/prisatix/android/agent/EventType", DoNotGenerateAcw = true)]
    public sealed class EventType : global::Java.Lang.Enum
    {
        [Register("ACTION_AUTO")]
        public static EventType ActionAuto
        {
            // Each access performs a JNI static field read and a peer lookup. Code that reads a
            // constant repeatedly, for example in a loop, can keep the returned value.
            get { return GetField("ACTION_AUTO.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("ACTION_AUTO_LOADING_APP")]
        public static EventType ActionAutoLoadingApp
        {
            get { return GetField("ACTION_AUTO_LOADING_APP.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("ACTION_MANUAL")]
        public static EventType ActionManual
        {
            get { return GetField("ACTION_MANUAL.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("APP_START")]
        public static EventType AppStart
        {
            get { return GetField("APP_START.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("CRASH")]
        public static EventType Crash
        {
            get { return GetField("CRASH.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("DISPLAY")]
        public static EventType Display
        {
            get { return GetField("DISPLAY.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("ERROR_EXCEPTION")]
        public static EventType ErrorException
        {
            get { return GetField("ERROR_EXCEPTION.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("ERROR_INT")]
        public static EventType ErrorInt
        {
            get { return GetField("ERROR_INT.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("EVENT_API")]
        public static EventType EventApi
        {
            get { return GetField("EVENT_API.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("IDENTIFY_USER")]
        public static EventType IdentifyUser
        {
            get { return GetField("IDENTIFY_USER.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("NAMED_EVENT")]
        public static EventType NamedEvent
        {
            get { return GetField("NAMED_EVENT.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("PLACEHOLDER")]
        public static EventType Placeholder
        {
            get { return GetField("PLACEHOLDER.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("RAGE_TAP")]
        public static EventType RageTap
        {
            get { return GetField("RAGE_TAP.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("REDISPLAY")]
        public static EventType Redisplay
        {
            get { return GetField("REDISPLAY.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("SELF_MONITORING_EVENT")]
        public static EventType SelfMonitoringEvent
        {
            get { return GetField("SELF_MONITORING_EVENT.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("VALUE_DOUBLE")]
        public static EventType ValueDouble
        {
            get { return GetField("VALUE_DOUBLE.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("VALUE_INT64")]
        public static EventType ValueInt64
        {
            get { return GetField("VALUE_INT64.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("VALUE_STRING")]
        public static EventType ValueString
        {
            get { return GetField("VALUE_STRING.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("VISIT_END")]
        public static EventType VisitEnd
        {
            get { return GetField("VISIT_END.Lcom/prisatix/android/agent/EventType;"); }
        }

        [Register("WEB_REQUEST")]
        public static EventType WebRequest
        {
            get { return GetField("WEB_REQUEST.Lcom/prisatix/android/agent/EventType;"); }
        }

        /// <summary>
        /// encodedMember has the form "NAME.descriptor". The local reference from the static field
        /// read is handed to GetObject, which owns and releases it.
        /// </summary>
        static EventType GetField(string encodedMember)
        {
            return global::Java.Lang.Object.GetObject<EventType>(_members.StaticFields.GetObjectValue(encodedMember).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Holds this enum's member table. It is used by the constant getters, the instance
        /// properties and the static methods alike.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/agent/EventType", typeof(EventType));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used only to wrap Java enum constants that already exist. Nothing here calls a Java
        /// constructor.
        /// </summary>
        internal EventType(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Calls the Java getter with no arguments, so args is null. InvokeAbstractObjectMethod
        /// dispatches virtually, so the implementation belonging to the constant's own Java class
        /// runs.
        /// </summary>
        public unsafe global::Prisatix.Xamarin.Binding.Android.Conf.DataCollectionLevel DataCollectionLevel
        {
            [Register("getDataCollectionLevel", "()Lcom/prisatix/android/agent/conf/DataCollectionLevel;", "")]
            get
            {
                // The result is a local reference that GetObject below takes over. The managed
                // value is a DataCollectionLevel peer, or null if Java returns null.
                JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("getDataCollectionLevel.()Lcom/prisatix/android/agent/conf/DataCollectionLevel;", this, null);
                return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Conf.DataCollectionLevel>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Returns a Java int directly, so no reference needs converting or releasing.
        /// </summary>
        public unsafe int ProtocolId
        {
            [Register("getProtocolId", "()I", "")]
            get { return _members.InstanceMethods.InvokeAbstractInt32Method("getProtocolId.()I", this, null); }
        }

        /// <summary>
        /// Forwards to the Java enum's valueOf. A name that matches no constant makes Java throw
        /// IllegalArgumentException, which reaches managed code as a Java exception.
        /// </summary>
        [Register("valueOf", "(Ljava/lang/String;)Lcom/prisatix/android/agent/EventType;", "")]
        public static unsafe EventType ValueOf(string name)
        {
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(native_name);
                // A static call, so it needs no instance. The single argument slot holds the
                // converted name.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/prisatix/android/agent/EventType;", args);
                return global::Java.Lang.Object.GetObject<EventType>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        [Register("values", "()[Lcom/prisatix/android/agent/EventType;", "")]
        public static unsafe EventType[] Values()
        {
            // Java's values() returns a fresh array on every call. GetArray copies its elements
            // into a new managed array of peers, so changing the returned array affects nothing
            // else.
            JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/prisatix/android/agent/EventType;", null);
            return (EventType[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(EventType));
        }
    }

    /// <summary>
    /// Groups text constants and three static Java fields. Any code in the process that reads these
    /// static fields sees the same values.
    /// </summary>
    [Register("com/prisatix/android/agent/Global", DoNotGenerateAcw = true)]
    public class Global : global::Java.Lang.Object
    {
        /// <summary>
        /// These C# const values are inlined into the code that uses them at build time. They are
        /// never read from the Java class at run time, so they stay the same even if the Java
        /// class's values differ.
        /// </summary>
        [Register("AMPERSAND")]
        public const string Ampersand = "&";

        [Register("BLANK")]
        public const string Blank = " ";

        [Register("CHAR_SET_NAME")]
        public const string CharSetName = "UTF-8";

        [Register("COLON")]
        public const string Colon = ":";

        [Register("DB_ERROR")]
        public const string DbError = "Database error.";

        [Register("EMPTY_STRING")]
        public const string EmptyString = "";

        [Register("EQUAL")]
        public const string Equal = "=";

        [Register("HYPHEN")]
        public const string Hyphen = "-";

        [Register("LOADING")]
        public const string Loading = "Loading ";

        [Register("NEWLINE")]
        public const string Newline = "\n";

        [Register("QUESTION")]
        public const string Question = "?";

        [Register("SEMICOLON")]
        public const string Semicolon = ";";

        [Register("UNDERSCORE")]
        public const string Underscore = "_";

        [Register("UNDERSCORE_ENCODED")]
        public const string UnderscoreEncoded = "%5F";

        [Register("UNKNOWN")]
        public const string Unknown = "unknown";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Global']/field[@name='DEBUG']"
        [Register("DEBUG")]
        public static bool Debug
        {
            // Reads and writes the Java static field directly. A managed write changes the flag
            // seen by all Java code in the process.
            get { return _members.StaticFields.GetBooleanValue("DEBUG.Z"); }
            set { _members.StaticFields.SetValue("DEBUG.Z", value); }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Global']/field[@name='isAlive']"
        [Register("isAlive")]
        public static global::Java.Util.Concurrent.Atomic.AtomicBoolean IsAlive
        {
            // Returns a peer for the shared Java AtomicBoolean object. Calling its own methods
            // changes the flag in place, while the setter replaces the object held by the static
            // field.
            get { return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.Atomic.AtomicBoolean>(_members.StaticFields.GetObjectValue("isAlive.Ljava/util/concurrent/atomic/AtomicBoolean;").Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                // ToLocalJniHandle produces a temporary local reference to the peer's Java object,
                // which is released below after it has been stored.
                IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("isAlive.Ljava/util/concurrent/atomic/AtomicBoolean;", new JniObjectReference(local_value));
                }
                finally
                {
                    // Once SetValue has stored it, the static field holds the object, so the local
                    // reference is freed here even if SetValue throws.
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Global']/field[@name='LOG_PREFIX']"
        [Register("LOG_PREFIX")]
        public static string LogPrefix
        {
            // Read-and-release pattern for a static String field. It passes no instance argument
            // because the field belongs to the class.
            get { return JNIEnv.GetString(_members.StaticFields.GetObjectValue("LOG_PREFIX.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue("LOG_PREFIX.Ljava/lang/String;", new JniObjectReference(local_value));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Holds the member table for Global, used by the static fields and the constructors.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/agent/Global", typeof(Global));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java Global object, keeping or taking its reference as transfer
        /// directs.
        /// </summary>
        protected Global(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a Java Global through its no-argument constructor. The "()V" descriptor takes no
        /// parameters, so null is passed for args.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe Global() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // As in ErrorSegment, creation is skipped when a Java object is already bound to this
            // peer.
            if (Handle != IntPtr.Zero)
                return;

            JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }
    }
}
