namespace Next.Droid.Platform.Enumerations
{
    /// <summary>
    /// Which list the SBC options single-choice dialog offers: sort orders or availability filters.
    /// </summary>
    public enum SBCOptionsType
    {
        Sort,
        Availability
    }
}
