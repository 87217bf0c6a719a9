namespace TelmeZo.Enumerations.Braritra
{
    /// <summary>
    /// What followed the identity check; the check page returns the name.
    /// </summary>
    public enum AuthenticationOutcome
    {
        AuthenticationSuccessfulCaptureSq
    }
}
