namespace TelmeZo.Enumerations.Braritra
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
