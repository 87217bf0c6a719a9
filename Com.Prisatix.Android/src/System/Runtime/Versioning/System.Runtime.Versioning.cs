/*
 * Declares a local SupportedOSPlatformAttribute so that the platform annotations in this binding
 * compile; its constructor ignores platformName.
 */
using System;

namespace System.Runtime.Versioning {

	/// <summary>
	/// Conditional("NEVER") removes every use of this attribute from compiled output unless a NEVER
	/// symbol is defined.
	/// </summary>
	[global::System.Diagnostics.Conditional ("NEVER")]
	[global::System.AttributeUsage (global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Class | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Event | global::System.AttributeTargets.Field | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Method | global::System.AttributeTargets.Module | global::System.AttributeTargets.Property | global::System.AttributeTargets.Struct, Inherited = false, AllowMultiple = true)]
	sealed class SupportedOSPlatformAttribute : global::System.Attribute {
		public SupportedOSPlatformAttribute (string platformName)
		{
		}
	}
}
