namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// Case change asked for on text; Indifferent leaves it as it is.
    /// </summary>
    public enum TextCaseRequest
    {
        Indifferent,
        ForceCaps,
        ForceTitleCase,

        /// <summary>
        /// The same requests under the names the brand and platform code use.
        /// </summary>
        UpperCase = ForceCaps,
        TitleCase = ForceTitleCase
    }
}
