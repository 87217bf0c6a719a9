namespace TelmeZo.Enumerations
{
    /// <summary>
    /// The strongest way the device can confirm the user.
    /// </summary>
    public enum AuthenticationType
    {
        None,
        TouchId,
        FaceId,
        Passcode
    }
}
