using System;
using System.Linq;
using Newtonsoft.Json;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// Reads an enum from JSON without failing on values the app does not know: names match
    /// case-insensitively, numbers by value, and anything else becomes the enum's "Unknown" member
    /// if it has one, otherwise its first member (null for a nullable enum).
    /// </summary>
    public class TolerantEnumConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            var type = Nullable.GetUnderlyingType(objectType) ?? objectType;
            return type.IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var isNullable = Nullable.GetUnderlyingType(objectType) != null;
            var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            var names = Enum.GetNames(enumType);

            if (reader.TokenType == JsonToken.String)
            {
                var text = reader.Value?.ToString();
                var match = names.FirstOrDefault(n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase));
                if (match != null)
                {
                    return Enum.Parse(enumType, match);
                }
            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                var number = Convert.ToInt32(reader.Value);
                if (Enum.IsDefined(enumType, number))
                {
                    return Enum.ToObject(enumType, number);
                }
            }

            if (isNullable)
            {
                return null;
            }

            var unknown = names.FirstOrDefault(n => string.Equals(n, "Unknown", StringComparison.OrdinalIgnoreCase));
            return Enum.Parse(enumType, unknown ?? names.First());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteValue(value.ToString());
        }
    }
}
