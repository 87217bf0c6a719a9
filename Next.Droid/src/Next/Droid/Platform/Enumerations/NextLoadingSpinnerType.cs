namespace Next.Droid.Platform.Enumerations
{
    /// <summary>
    /// Which branded spinner ViewExtensions overlays: Default (NextLoadingSpinnerView), White or Grey.
    /// </summary>
    public enum NextLoadingSpinnerType
    {
        Default,
        White,
        Grey
    }
}
