/*
 * Turns a Java class name from the agent's packages into the managed wrapper type that the Android
 * binding runtime should use. RegisterPackages gives TypeManager a list of Java package prefixes
 * and a parallel list of lookup delegates, and the runtime calls a package's delegate when it
 * needs a managed type for a class in that package. Each delegate fills its package's static table
 * of "javaName:managedName" strings on first use. It then passes that table to the shared Lookup
 * helper, which asks TypeManager for the managed name and resolves it with Type.GetType. No table
 * is built and no type is resolved until a class from its package is actually requested.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Has only static members and is reached through RegisterPackages; nothing shown creates an
	/// instance of it.
	/// </summary>
	class __TypeRegistrations {

		/// <summary>
		/// This platform attribute is the local one declared with Conditional("NEVER"), so unless
		/// that symbol is defined it is dropped when compiling and puts no limit on when this
		/// method can run.
		/// </summary>
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		public static void RegisterPackages ()
		{
			// The two arrays are matched by index: the prefix at position i is served by the
			// converter at position i, and both hold 11 items. A new package therefore needs its
			// prefix and its delegate added at the same position. Prefixes use the slash-separated
			// JNI form, the same form as the Java side of every mapping entry.
			TypeManager.RegisterPackages (
					new string[]{
						"com/prisatix/android/agent",
						"com/prisatix/android/agent/comm",
						"com/prisatix/android/agent/comm/ssl",
						"com/prisatix/android/agent/conf",
						"com/prisatix/android/agent/crash",
						"com/prisatix/android/agent/data",
						"com/prisatix/android/agent/db",
						"com/prisatix/android/agent/events/eventsapi",
						"com/prisatix/android/agent/metrics",
						"com/prisatix/android/agent/util",
						"com/prisatix/android/app",
					},
					new Converter<string, Type>[]{
						new Converter<string, Type> (lookup_com_prisatix_android_agent_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_comm_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_comm_ssl_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_conf_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_crash_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_data_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_db_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_events_eventsapi_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_metrics_package),
						new Converter<string, Type> (lookup_com_prisatix_android_agent_util_package),
						new Converter<string, Type> (lookup_com_prisatix_android_app_package),
					}
			);
		}

		/// <summary>
		/// Shared by every per-package delegate to map one Java class name to a managed Type using
		/// that package's table. Example: for "com/prisatix/android/agent/data/Session" with the
		/// data table, TypeManager yields "Prisatix.Xamarin.Binding.Android.Data.Session", and
		/// Type.GetType turns that name into the Type object.
		/// </summary>
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type Lookup (string[] mappings, string javaType)
		{
			// The managed type name comes from the text after the colon of the entry whose Java
			// side matches javaType.
			string type = TypeManager.LookupTypeMapping (mappings, javaType);
			// A class in a registered package that has no entry in its table ends here with null.
			// The check also keeps a null name away from Type.GetType, which throws
			// ArgumentNullException when given null.
			if (type == null)
				return null;
			// The name has no assembly qualifier, so Type.GetType searches only the calling
			// assembly and the core library, which means every mapped wrapper type must live in
			// this assembly. A name that cannot be resolved yields null rather than an exception.
			return Type.GetType (type);
		}
		/// <summary>
		/// Cache for the agent package table. It stays null until the first lookup in that package
		/// builds it, and later calls reuse the same array.
		/// </summary>
		static string[] package_com_prisatix_android_agent_mappings;

		/// <summary>
		/// Delegate registered for the com/prisatix/android/agent prefix. The managed name need not
		/// match the Java simple name: the Java class Prisatix maps to PrisatixAgent, so a lookup
		/// for that class resolves to the differently named wrapper.
		/// </summary>
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_package (string klass)
		{
			// The table is built lazily, so its strings are allocated only once a class from this
			// package is first requested. A nested Java class such as
			// BasicSegment$UpdatableDataGenerator needs its own entry because it is matched by its
			// full name, not through its outer class.
			if (package_com_prisatix_android_agent_mappings == null)
				package_com_prisatix_android_agent_mappings = new string[]{
					"com/prisatix/android/agent/ActionThreadLocal:Prisatix.Xamarin.Binding.Android.ActionThreadLocal",
					"com/prisatix/android/agent/AdkSettings:Prisatix.Xamarin.Binding.Android.AdkSettings",
					"com/prisatix/android/agent/AgentUtil:Prisatix.Xamarin.Binding.Android.AgentUtil",
					"com/prisatix/android/agent/ApacheUtil:Prisatix.Xamarin.Binding.Android.ApacheUtil",
					"com/prisatix/android/agent/AppFgBgStateListener:Prisatix.Xamarin.Binding.Android.AppFgBgStateListener",
					"com/prisatix/android/agent/BasicSegment:Prisatix.Xamarin.Binding.Android.BasicSegment",
					"com/prisatix/android/agent/BasicSegment$UpdatableDataGenerator:Prisatix.Xamarin.Binding.Android.BasicSegment/UpdatableDataGenerator",
					"com/prisatix/android/agent/CalloutTable:Prisatix.Xamarin.Binding.Android.CalloutTable",
					"com/prisatix/android/agent/CommunicationManager:Prisatix.Xamarin.Binding.Android.CommunicationManager",
					"com/prisatix/android/agent/CommunicationManager$WriteLock:Prisatix.Xamarin.Binding.Android.CommunicationManager/WriteLock",
					"com/prisatix/android/agent/ConnectionAttemptMonitor:Prisatix.Xamarin.Binding.Android.ConnectionAttemptMonitor",
					"com/prisatix/android/agent/Core:Prisatix.Xamarin.Binding.Android.Core",
					"com/prisatix/android/agent/CrashReporter:Prisatix.Xamarin.Binding.Android.CrashReporter",
					"com/prisatix/android/agent/CrashSegment:Prisatix.Xamarin.Binding.Android.CrashSegment",
					"com/prisatix/android/agent/CustomSegment:Prisatix.Xamarin.Binding.Android.CustomSegment",
					"com/prisatix/android/agent/DTXActionImpl:Prisatix.Xamarin.Binding.Android.DTXActionImpl",
					"com/prisatix/android/agent/DTXAutoAction:Prisatix.Xamarin.Binding.Android.DTXAutoAction",
					"com/prisatix/android/agent/Prisatix:Prisatix.Xamarin.Binding.Android.PrisatixAgent",
					"com/prisatix/android/agent/ErrorSegment:Prisatix.Xamarin.Binding.Android.ErrorSegment",
					"com/prisatix/android/agent/EventType:Prisatix.Xamarin.Binding.Android.EventType",
					"com/prisatix/android/agent/Global:Prisatix.Xamarin.Binding.Android.Global",
					"com/prisatix/android/agent/JavascriptAgentInterface:Prisatix.Xamarin.Binding.Android.JavascriptAgentInterface",
					"com/prisatix/android/agent/RootDetector:Prisatix.Xamarin.Binding.Android.RootDetector",
					"com/prisatix/android/agent/SegmentConstants:Prisatix.Xamarin.Binding.Android.SegmentConstants",
					"com/prisatix/android/agent/SelfMonitoringSegment:Prisatix.Xamarin.Binding.Android.SelfMonitoringSegment",
					"com/prisatix/android/agent/TimeLineProvider:Prisatix.Xamarin.Binding.Android.TimeLineProvider",
					"com/prisatix/android/agent/Version:Prisatix.Xamarin.Binding.Android.Version",
					"com/prisatix/android/agent/VisitSegment:Prisatix.Xamarin.Binding.Android.VisitSegment",
					"com/prisatix/android/agent/WebReqSegment:Prisatix.Xamarin.Binding.Android.WebReqSegment",
					"com/prisatix/android/agent/WebReqTag:Prisatix.Xamarin.Binding.Android.WebReqTag",
					"com/prisatix/android/agent/WebRequestTiming:Prisatix.Xamarin.Binding.Android.WebRequestTiming",
				};
			// klass is compared against the Java side of each entry, so it has to be the full
			// slash-separated class name exactly as written in the table.
			return Lookup (package_com_prisatix_android_agent_mappings, klass);
		}
		/// <summary>
		/// Cache for the comm table, filled on the first comm lookup and reused afterwards.
		/// </summary>
		static string[] package_com_prisatix_android_agent_comm_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_comm_package (string klass)
		{
			if (package_com_prisatix_android_agent_comm_mappings == null)
				package_com_prisatix_android_agent_comm_mappings = new string[]{
					"com/prisatix/android/agent/comm/CommHandler:Prisatix.Xamarin.Binding.Android.Comm.CommHandler",
					"com/prisatix/android/agent/comm/CommunicationProblemListenerTask:Prisatix.Xamarin.Binding.Android.Comm.CommunicationProblemListenerTask",
					"com/prisatix/android/agent/comm/HttpConstants:Prisatix.Xamarin.Binding.Android.Comm.HttpConstants",
					"com/prisatix/android/agent/comm/HttpResponse:Prisatix.Xamarin.Binding.Android.Comm.HttpResponse",
					"com/prisatix/android/agent/comm/InvalidConfigurationException:Prisatix.Xamarin.Binding.Android.Comm.InvalidConfigurationException",
					"com/prisatix/android/agent/comm/InvalidResponseException:Prisatix.Xamarin.Binding.Android.Comm.InvalidResponseException",
					"com/prisatix/android/agent/comm/MonitoringDataPacket:Prisatix.Xamarin.Binding.Android.Comm.MonitoringDataPacket",
					"com/prisatix/android/agent/comm/RequestExecutor:Prisatix.Xamarin.Binding.Android.Comm.RequestExecutor",
				};
			return Lookup (package_com_prisatix_android_agent_comm_mappings, klass);
		}

		/// <summary>
		/// Cache for the two ssl entries, null until the first ssl lookup.
		/// </summary>
		static string[] package_com_prisatix_android_agent_comm_ssl_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_comm_ssl_package (string klass)
		{
			if (package_com_prisatix_android_agent_comm_ssl_mappings == null)
				package_com_prisatix_android_agent_comm_ssl_mappings = new string[]{
					"com/prisatix/android/agent/comm/ssl/LocalX509TrustManager:Prisatix.Xamarin.Binding.Android.Comm.Ssl.LocalX509TrustManager",
					"com/prisatix/android/agent/comm/ssl/SimpleX509TrustManager:Prisatix.Xamarin.Binding.Android.Comm.Ssl.SimpleX509TrustManager",
				};
			return Lookup (package_com_prisatix_android_agent_comm_ssl_mappings, klass);
		}

		/// <summary>
		/// Cache for the conf table, the largest apart from the agent table. It is built once and
		/// kept for the life of the process.
		/// </summary>
		static string[] package_com_prisatix_android_agent_conf_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_conf_package (string klass)
		{
			if (package_com_prisatix_android_agent_conf_mappings == null)
				package_com_prisatix_android_agent_conf_mappings = new string[]{
					"com/prisatix/android/agent/conf/AgentMode:Prisatix.Xamarin.Binding.Android.Conf.AgentMode",
					"com/prisatix/android/agent/conf/AppMonConfigurationBuilder:Prisatix.Xamarin.Binding.Android.Conf.AppMonConfigurationBuilder",
					"com/prisatix/android/agent/conf/BuilderUtil:Prisatix.Xamarin.Binding.Android.Conf.BuilderUtil",
					"com/prisatix/android/agent/conf/ComposeDependencyChecker:Prisatix.Xamarin.Binding.Android.Conf.ComposeDependencyChecker",
					"com/prisatix/android/agent/conf/Configuration:Prisatix.Xamarin.Binding.Android.Conf.Configuration",
					"com/prisatix/android/agent/conf/ConfigurationBuilder:Prisatix.Xamarin.Binding.Android.Conf.ConfigurationBuilder",
					"com/prisatix/android/agent/conf/ConfigurationFactory:Prisatix.Xamarin.Binding.Android.Conf.ConfigurationFactory",
					"com/prisatix/android/agent/conf/ConfigurationPreset:Prisatix.Xamarin.Binding.Android.Conf.ConfigurationPreset",
					"com/prisatix/android/agent/conf/DataCollectionLevel:Prisatix.Xamarin.Binding.Android.Conf.DataCollectionLevel",
					"com/prisatix/android/agent/conf/PrisatixConfigurationBuilder:Prisatix.Xamarin.Binding.Android.Conf.PrisatixConfigurationBuilder",
					"com/prisatix/android/agent/conf/InitialServerIdProvider:Prisatix.Xamarin.Binding.Android.Conf.InitialServerIdProvider",
					"com/prisatix/android/agent/conf/InstrumentationFlavor:Prisatix.Xamarin.Binding.Android.Conf.InstrumentationFlavor",
					"com/prisatix/android/agent/conf/PreferencesManager:Prisatix.Xamarin.Binding.Android.Conf.PreferencesManager",
					"com/prisatix/android/agent/conf/PrivacyRules:Prisatix.Xamarin.Binding.Android.Conf.PrivacyRules",
					"com/prisatix/android/agent/conf/RageTapConfiguration:Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration",
					"com/prisatix/android/agent/conf/RageTapConfiguration$Builder:Prisatix.Xamarin.Binding.Android.Conf.RageTapConfiguration/Builder",
					"com/prisatix/android/agent/conf/ReplayConfiguration:Prisatix.Xamarin.Binding.Android.Conf.ReplayConfiguration",
					"com/prisatix/android/agent/conf/ReplayConfiguration$Builder:Prisatix.Xamarin.Binding.Android.Conf.ReplayConfiguration/Builder",
					"com/prisatix/android/agent/conf/ServerConfiguration:Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration",
					"com/prisatix/android/agent/conf/ServerConfiguration$Builder:Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration/Builder",
					"com/prisatix/android/agent/conf/ServerConfiguration$Status:Prisatix.Xamarin.Binding.Android.Conf.ServerConfiguration/Status",
					"com/prisatix/android/agent/conf/ServerConfigurationManager:Prisatix.Xamarin.Binding.Android.Conf.ServerConfigurationManager",
					"com/prisatix/android/agent/conf/SessionSplitConfiguration:Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration",
					"com/prisatix/android/agent/conf/SessionSplitConfiguration$Builder:Prisatix.Xamarin.Binding.Android.Conf.SessionSplitConfiguration/Builder",
					"com/prisatix/android/agent/conf/UserPrivacyOptions:Prisatix.Xamarin.Binding.Android.Conf.UserPrivacyOptions",
					"com/prisatix/android/agent/conf/UserPrivacyOptions$Builder:Prisatix.Xamarin.Binding.Android.Conf.UserPrivacyOptions/Builder",
				};
			return Lookup (package_com_prisatix_android_agent_conf_mappings, klass);
		}

		/// <summary>
		/// Cache for the crash table, filled on the first crash lookup.
		/// </summary>
		static string[] package_com_prisatix_android_agent_crash_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_crash_package (string klass)
		{
			if (package_com_prisatix_android_agent_crash_mappings == null)
				package_com_prisatix_android_agent_crash_mappings = new string[]{
					"com/prisatix/android/agent/crash/CrashCatcher:Prisatix.Xamarin.Binding.Android.Crash.CrashCatcher",
					"com/prisatix/android/agent/crash/JavaStacktraceProcessor:Prisatix.Xamarin.Binding.Android.Crash.JavaStacktraceProcessor",
					"com/prisatix/android/agent/crash/PlatformType:Prisatix.Xamarin.Binding.Android.Crash.PlatformType",
					"com/prisatix/android/agent/crash/StacktraceData:Prisatix.Xamarin.Binding.Android.Crash.StacktraceData",
					"com/prisatix/android/agent/crash/StacktraceProcessorFactory:Prisatix.Xamarin.Binding.Android.Crash.StacktraceProcessorFactory",
					"com/prisatix/android/agent/crash/XamarinStacktraceProcessor:Prisatix.Xamarin.Binding.Android.Crash.XamarinStacktraceProcessor",
				};
			return Lookup (package_com_prisatix_android_agent_crash_mappings, klass);
		}

		/// <summary>
		/// Cache for the data table, which holds two entries.
		/// </summary>
		static string[] package_com_prisatix_android_agent_data_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_data_package (string klass)
		{
			if (package_com_prisatix_android_agent_data_mappings == null)
				package_com_prisatix_android_agent_data_mappings = new string[]{
					"com/prisatix/android/agent/data/RandomFactory:Prisatix.Xamarin.Binding.Android.Data.RandomFactory",
					"com/prisatix/android/agent/data/Session:Prisatix.Xamarin.Binding.Android.Data.Session",
				};
			return Lookup (package_com_prisatix_android_agent_data_mappings, klass);
		}

		/// <summary>
		/// Cache for the db table, null until a db class is first requested.
		/// </summary>
		static string[] package_com_prisatix_android_agent_db_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_db_package (string klass)
		{
			if (package_com_prisatix_android_agent_db_mappings == null)
				package_com_prisatix_android_agent_db_mappings = new string[]{
					"com/prisatix/android/agent/db/DataAccessObject:Prisatix.Xamarin.Binding.Android.DB.DataAccessObject",
					"com/prisatix/android/agent/db/DatabaseWriteQueue:Prisatix.Xamarin.Binding.Android.DB.DatabaseWriteQueue",
					"com/prisatix/android/agent/db/DatabaseWriteQueue$DatabaseRecord:Prisatix.Xamarin.Binding.Android.DB.DatabaseWriteQueue/DatabaseRecord",
					"com/prisatix/android/agent/db/EventsDbHelper:Prisatix.Xamarin.Binding.Android.DB.EventsDbHelper",
					"com/prisatix/android/agent/db/MonitoringDataEntity:Prisatix.Xamarin.Binding.Android.DB.MonitoringDataEntity",
					"com/prisatix/android/agent/db/ParmDbHelper:Prisatix.Xamarin.Binding.Android.DB.ParmDbHelper",
				};
			return Lookup (package_com_prisatix_android_agent_db_mappings, klass);
		}

		/// <summary>
		/// Cache for the events/eventsapi table.
		/// </summary>
		static string[] package_com_prisatix_android_agent_events_eventsapi_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_events_eventsapi_package (string klass)
		{
			if (package_com_prisatix_android_agent_events_eventsapi_mappings == null)
				package_com_prisatix_android_agent_events_eventsapi_mappings = new string[]{
					"com/prisatix/android/agent/events/eventsapi/CopyAttributeFilter:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.CopyAttributeFilter",
					"com/prisatix/android/agent/events/eventsapi/EnrichmentAttribute:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EnrichmentAttribute",
					"com/prisatix/android/agent/events/eventsapi/EnrichmentAttributesGenerator:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EnrichmentAttributesGenerator",
					"com/prisatix/android/agent/events/eventsapi/EventMetrics:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics",
					"com/prisatix/android/agent/events/eventsapi/EventMetrics$Builder:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetrics/Builder",
					"com/prisatix/android/agent/events/eventsapi/EventMetricsAggregator:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetricsAggregator",
					"com/prisatix/android/agent/events/eventsapi/EventMetricsAggregator$Builder:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetricsAggregator/Builder",
					"com/prisatix/android/agent/events/eventsapi/EventMetricsAggregatorFactory:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventMetricsAggregatorFactory",
					"com/prisatix/android/agent/events/eventsapi/EventPayloadGenerator:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventPayloadGenerator",
					"com/prisatix/android/agent/events/eventsapi/EventPayloadUtility:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventPayloadUtility",
					"com/prisatix/android/agent/events/eventsapi/EventSegment:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment",
					"com/prisatix/android/agent/events/eventsapi/EventSegment$Builder:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventSegment/Builder",
					"com/prisatix/android/agent/events/eventsapi/EventWriter:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.EventWriter",
					"com/prisatix/android/agent/events/eventsapi/NonEmptyStringOverridingStrategy:Prisatix.Xamarin.Binding.Android.Events.Eventsapi.NonEmptyStringOverridingStrategy",
				};
			return Lookup (package_com_prisatix_android_agent_events_eventsapi_mappings, klass);
		}

		/// <summary>
		/// Cache for the metrics table.
		/// </summary>
		static string[] package_com_prisatix_android_agent_metrics_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_metrics_package (string klass)
		{
			if (package_com_prisatix_android_agent_metrics_mappings == null)
				package_com_prisatix_android_agent_metrics_mappings = new string[]{
					"com/prisatix/android/agent/metrics/AndroidMetrics:Prisatix.Xamarin.Binding.Android.Metrics.AndroidMetrics",
					"com/prisatix/android/agent/metrics/AppVersion:Prisatix.Xamarin.Binding.Android.Metrics.AppVersion",
					"com/prisatix/android/agent/metrics/AppVersionTracker:Prisatix.Xamarin.Binding.Android.Metrics.AppVersionTracker",
					"com/prisatix/android/agent/metrics/BatteryTracker:Prisatix.Xamarin.Binding.Android.Metrics.BatteryTracker",
					"com/prisatix/android/agent/metrics/ConnectionType:Prisatix.Xamarin.Binding.Android.Metrics.ConnectionType",
				};
			return Lookup (package_com_prisatix_android_agent_metrics_mappings, klass);
		}

		/// <summary>
		/// Cache for the util table.
		/// </summary>
		static string[] package_com_prisatix_android_agent_util_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_agent_util_package (string klass)
		{
			if (package_com_prisatix_android_agent_util_mappings == null)
				package_com_prisatix_android_agent_util_mappings = new string[]{
					"com/prisatix/android/agent/util/SdkVersionProviderImpl:Prisatix.Xamarin.Binding.Android.Util.SdkVersionProviderImpl",
					"com/prisatix/android/agent/util/Utility:Prisatix.Xamarin.Binding.Android.Util.Utility",
				};
			return Lookup (package_com_prisatix_android_agent_util_mappings, klass);
		}

		/// <summary>
		/// Cache for the app table.
		/// </summary>
		static string[] package_com_prisatix_android_app_mappings;

		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android23.0")]
		static Type lookup_com_prisatix_android_app_package (string klass)
		{
			if (package_com_prisatix_android_app_mappings == null)
				package_com_prisatix_android_app_mappings = new string[]{
					"com/prisatix/android/app/Application:Prisatix.Xamarin.Binding.Android.App.Application",
					"com/prisatix/android/app/LcCallbacks:Prisatix.Xamarin.Binding.Android.App.LcCallbacks",
					"com/prisatix/android/app/LcContext:Prisatix.Xamarin.Binding.Android.App.LcContext",
				};
			return Lookup (package_com_prisatix_android_app_mappings, klass);
		}
	}
}
