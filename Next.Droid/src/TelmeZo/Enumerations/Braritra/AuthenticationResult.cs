namespace TelmeZo.Enumerations.Braritra
{
    /// <summary>
    /// Whether the identity check passed; the check page returns the name.
    /// </summary>
    public enum AuthenticationResult
    {
        NotAuthenticated,
        Authenticated
    }
}
