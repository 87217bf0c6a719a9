using TelmeZo.Enumerations;

namespace TelmeZo
{
    /// <summary>
    /// What the device offers for signing in without a password.
    /// </summary>
    public interface IBiometricService
    {
        BiometricStatus GetBiometricStatus();

        AuthenticationType GetBiometryType();
    }
}
