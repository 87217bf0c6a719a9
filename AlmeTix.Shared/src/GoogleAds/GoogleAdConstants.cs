/*
 * Groups shared string constants for Google ads: the custom template identifier under Formats and
 * the asset and value key names under Keys.
 */
namespace AlmeTix.Shared.GoogleAds
{
    public static class GoogleAdConstants
    {
        public static class Formats
        {
            public const string CustomTemplateId = "11938357";
        }
        public static class Keys
        {
            /// <summary>
            /// Key spellings differ in case, such as "image" beside "AdPosition", so exact key
            /// lookups should use these constants rather than retyped literals.
            /// </summary>
            public const string Position = "AdPosition";
            public const string Image = "image";
            public const string DeepLink = "DeepLink";
            public const string ImpressionReportUrl = "ImpressionReportUrl";
            public const string ClickReportUrl = "ClickReportUrl";
        }
    }
}
