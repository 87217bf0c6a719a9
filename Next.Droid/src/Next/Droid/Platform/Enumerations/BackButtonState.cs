namespace Next.Droid.Platform.Enumerations
{
    /// <summary>
    /// What the BrariTra screens show in the back button's place.
    /// </summary>
    public enum BackButtonState
    {
        Back,
        Close,
        Hidden
    }
}
