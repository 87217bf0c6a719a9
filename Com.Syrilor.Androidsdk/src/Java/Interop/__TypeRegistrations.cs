using System;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Registers type names with .NET, allowing us to use .NET type names within managed code.
	/// </summary>
	class __TypeRegistrations
	{
		/// <summary>
		/// Both arrays are empty, so this call registers no package prefixes and no lookup
		/// converters.
		/// </summary>
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
				new string[]{
				},
				new System.Converter<string, System.Type>[]{
				});
		}

		/// <summary>
		/// Returns null when no mapping exists for the Java type name, so callers get null rather
		/// than an exception.
		/// </summary>
		static System.Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
				return null;
			return Type.GetType (type);
		}
	}
}
