/*
 * Names of the two settings keys for Touch ID and PIN number change.
 */
namespace AlmeTix.Shared.Constants
{
    public class SettingsValues
    {
        public const string TouchIdSetting = "TouchIdSetting";
        public const string PinNumberChangeSetting = "PinNumberChangeSetting";
    }
}
