/*
 * Deep-copies an object with a Json.NET round trip. Replace makes the copy's collections replace
 * any defaults set in constructors instead of appending to them, and null input returns default.
 */
using Newtonsoft.Json;

namespace AlmeTix.Shared.Extensions
{
    public static class ListExtensions
    {
        public static T Clone<T>(this T source)
        {
            if (source is null)
            {
                return default;
            }
            JsonSerializerSettings deserializeSettings = new JsonSerializerSettings
                { ObjectCreationHandling = ObjectCreationHandling.Replace };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), deserializeSettings);
        }
    }
}
