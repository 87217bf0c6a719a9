namespace AlmeTix.Shared.Helpers
{
    public static class PrefixHelper
    {
        /// <summary>
        /// "Now £10": the prefix, a space and the label; the label alone when there is no prefix,
        /// and nothing when there is no label.
        /// </summary>
        public static string AddToStartOfLabel(string prefix, string label)
        {
            if (string.IsNullOrEmpty(label))
            {
                return label;
            }

            return string.IsNullOrWhiteSpace(prefix) ? label : $"{prefix} {label}";
        }

        public static string AddPrefix(string prefix, string label) => AddToStartOfLabel(prefix, label);
    }
}
