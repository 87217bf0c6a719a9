namespace TelmeZo.Enumerations
{
    /// <summary>
    /// The user's choice about signing in with biometrics; NotSet until asked.
    /// </summary>
    public enum BiometricsStatus
    {
        NotSet
    }
}
