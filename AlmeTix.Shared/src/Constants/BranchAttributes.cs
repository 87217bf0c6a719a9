/*
 * Holds Branch link property keys, whose leading dollar sign marks them as Branch's reserved link
 * parameters rather than custom data.
 */
namespace AlmeTix.Shared.Constants
{
    public class BranchAttributes
    {
        // Branch link properties

        public const string BranchDesktopUrlKey = "$desktop_url";
        public const string BranchCanonicalUrlKey = "$canonical_url";
        public const string BranchiPhoneUrlKey = "$iphone_url";
        public const string BranchAndroidUrlKey = "$android_url";
    }
}
