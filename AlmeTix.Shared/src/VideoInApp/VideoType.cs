namespace AlmeTix.Shared.VideoInApp
{
    /// <summary>
    /// Different video types coming from API
    /// </summary>
    public enum VideoType
    {
        /// <summary>
        /// The API sends these ids, so the numbers must match it exactly; an unrecognised value
        /// should map to Unknown.
        /// </summary>
        BasicResSmall = 487041,
        BasicResBig = 487051,
        MediumResSmall = 487061,
        MediumResBig = 487071,
        HighResSmall = 487081,
        HighResBig = 487091,

        //Unknown in case server changes value in the futures
        Unknown = 0,
    }
}
