namespace System.Runtime.Versioning
{
	//
	// Summary:
	//     Indicates that an API is supported on the specified platform.
	[global::System.Diagnostics.Conditional("NEVER")]
	[global::System.AttributeUsage(global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Module | global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Interface, Inherited = false, AllowMultiple = true)]
	sealed class SupportedOSPlatformAttribute : global::System.Attribute
	{
		//
		// Summary:
		//     Initializes a new instance of the System.Runtime.Versioning.SupportedOSPlatformAttribute
		//     class with the specified platform name.
		//
		// Parameters:
		//   platformName:
		//     The platform name with optional version.
		public SupportedOSPlatformAttribute(string platformName)
		{
		}
	} /* class SupportedOSPlatformAttribute */
} /* namespace System.Runtime.Versioning */
