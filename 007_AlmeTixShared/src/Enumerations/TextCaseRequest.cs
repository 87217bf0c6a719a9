namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// Case change asked for on text; Indifferent leaves it as it is.
    /// </summary>
    public enum TextCaseRequest
    {
        Indifferent,
        ForceCaps,
        ForceTitleCase
    }
}
