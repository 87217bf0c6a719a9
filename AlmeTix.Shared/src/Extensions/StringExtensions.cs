/*
 * String helpers cover argument checks, case-insensitive search, SHA-256 hex hashing, single
 * prefix and suffix removal, and title casing. The item-code checks forward to a formatter that is
 * resolved from the Ioc container on first use and cached in a static field.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Extensions
{
    public static class StringExtensions
    {
        static IItemCodeFormatProvider _itemCodeFormatProvider;
        /// <summary>
        /// Resolved on first access rather than at type load, so the registration only needs to
        /// exist before the first item-code call.
        /// </summary>
        private static IItemCodeFormatProvider ItemCodeFormatProvider => _itemCodeFormatProvider ??= Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();

        public static void ThrowIfNullOrWhitespace(this string inputString, string paramName)
        {
            if (inputString is null)
            {
                throw new ArgumentNullException(paramName);
            }

            if (string.IsNullOrWhiteSpace(inputString))
            {
                // The parameter name is passed as the exception message, not as ParamName.
                throw new ArgumentException(paramName);
            }
        }

        public static bool CaseInsensitiveContains(this string text, string value,
            StringComparison stringComparison = StringComparison.OrdinalIgnoreCase)
        {
            // Ordinal ignore-case is the default; a null text throws.
            return text.Contains(value, stringComparison);
        }

        public static string ConvertToSHA256HexHash(this string text)
        {
            // Null or empty input gives an empty string, not the hash of empty input.
            if (String.IsNullOrEmpty(text))
                return String.Empty;

            using (var sha = SHA256.Create())
            {
                byte[] textBytes = Encoding.UTF8.GetBytes(text);
                byte[] hashBytes = sha.ComputeHash(textBytes);

                // The 32-byte digest becomes 64 lowercase hex characters.
                StringBuilder hash = new StringBuilder(hashBytes.Length * 2);

                foreach (byte b in hashBytes)
                    hash.Append(b.ToString("x2"));

                return hash.ToString();
            }
        }

        public static string TrimStart(this string text, string value)
        {
            // Removes one leading occurrence only; an empty prefix leaves the text unchanged.
            if (text is not null && value is not null && text.StartsWith(value) && value.Length > 0)
            {
                text = text.Substring(value.Length, text.Length - value.Length);
            }

            return text;
        }

        public static string TrimEnd(this string text, string value)
        {
            if (text is not null && value is not null && text.EndsWith(value))
            {
                // Removes one trailing occurrence only.
                text = text.Substring(0, text.Length - value.Length);
            }

            return text;
        }

        /// <summary>
        /// Lowercasing first matters because ToTitleCase leaves all-uppercase words alone: "HELLO
        /// WORLD" becomes "Hello World"; null input throws.
        /// </summary>
        public static string ToTitleCaseForms(this string s) 
            => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(s.ToLower());

        public static bool IsAlmostValidItemCodeFormat(this string itemCode)
            => ItemCodeFormatProvider.IsAlmostValidItemCodeFormat(itemCode);

        [Obsolete("Use IItemCodeFormatProvider directly")]
        public static bool IsValidItemCodeFormat(this string itemCode)
            => ItemCodeFormatProvider.IsValidItemCodeFormat(itemCode);

        [Obsolete("Use IItemCodeFormatProvider directly")]
        public static string RemoveDashesInItemCode(this string itemCode)
            => ItemCodeFormatProvider.RemoveDashesInItemCode(itemCode);

        [Obsolete("Use IItemCodeFormatProvider directly")]
        public static string FormatAsShortItemCode(this string itemCode)
            => ItemCodeFormatProvider.FormatAsShortItemCode(itemCode);
    }
}
