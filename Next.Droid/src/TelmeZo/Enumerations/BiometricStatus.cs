namespace TelmeZo.Enumerations
{
    /// <summary>
    /// Whether biometrics can be used: Success when a biometric sensor is ready, Secured when
    /// only the device credential is, Unsecured when the device has no lock, Unavailable
    /// otherwise.
    /// </summary>
    public enum BiometricStatus
    {
        Unavailable,
        Success,
        Secured,
        Unsecured
    }
}
