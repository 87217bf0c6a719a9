using System.Text.RegularExpressions;

namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// Item codes are six characters, the first a digit (or "l") and the rest digits, shown as
    /// "123-456"; a full code adds a three-character option, "123-456-A1B". The dashes are optional
    /// but must be used for both parts or neither.
    /// </summary>
    public class ItemCodeFormatProvider : IItemCodeFormatProvider
    {
        private static readonly Regex ItemCode = new Regex(@"^[0-9lL]\d{2}(-?)\d{3}(\1[0-9a-zA-Z]{3})?$");
        private static readonly Regex ItemCodeWithoutSeparators = new Regex(@"^[0-9lL]\d{5}([0-9a-zA-Z]{3})?$");

        public bool IsValidItemCodeFormat(string itemCode) => itemCode != null && ItemCode.IsMatch(itemCode);

        /// <summary>
        /// An item code once spaces and dashes are ignored, wherever they stand ("123 456").
        /// </summary>
        public bool IsAlmostValidItemCodeFormat(string itemCode) =>
            itemCode != null && ItemCodeWithoutSeparators.IsMatch(Strip(itemCode));

        public string RemoveDashesInItemCode(string itemCode) => itemCode?.Replace("-", string.Empty);

        /// <summary>
        /// The dashed form of an item code given with or without dashes; null when the text is not
        /// an item code.
        /// </summary>
        public string AddDashesInItemCode(string itemCode)
        {
            if (!IsValidItemCodeFormat(itemCode))
                return null;
            var code = RemoveDashesInItemCode(itemCode);
            return code.Length == 6
                ? $"{code.Substring(0, 3)}-{code.Substring(3)}"
                : $"{code.Substring(0, 3)}-{code.Substring(3, 3)}-{code.Substring(6)}";
        }

        /// <summary>
        /// The dashed six-character code without its option; null when the text is not an item code.
        /// </summary>
        public string FormatAsShortItemCode(string itemCode)
        {
            var dashed = AddDashesInItemCode(itemCode);
            return dashed?.Substring(0, 7);
        }

        private static string Strip(string itemCode) => itemCode.Replace("-", string.Empty).Replace(" ", string.Empty);
    }
}
