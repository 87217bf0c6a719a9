/*
 * Extension helpers: two obsolete null-or-empty checks, plus Clone, which deep-copies any object
 * through a JSON round trip and so copies only what Newtonsoft serializes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TelmeZo
{
    public static class ListExtensions
    {
        [Obsolete("Use enumerable?.Any() != true, or pattern matching")]
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            if (enumerable == null) return true;

            return !enumerable.Any();
        }

        [Obsolete("Use string.IsNullOrEmpty")]
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static T Clone<T>(this T source)
        {
            // A null source returns default(T) without serializing anything.
            if (source == null)
            {
                return default;
            }

            // Replace makes deserialization swap out collections the constructor already filled,
            // rather than appending the copied items to them.
            var deserializeSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), deserializeSettings);
        }
    }
}
