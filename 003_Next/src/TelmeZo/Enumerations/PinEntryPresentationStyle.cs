namespace TelmeZo.Enumerations
{
    /// <summary>
    /// Why the PIN entry screen is shown.
    /// </summary>
    public enum PinEntryPresentationStyle
    {
        SignIn,
        CreateNew,
        Update
    }
}
