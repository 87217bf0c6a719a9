namespace TelmeZo.Enumerations
{
    /// <summary>
    /// Where a search page is in loading its results.
    /// </summary>
    public enum SearchStatus
    {
        NotDefined,
        Default,
        Loading,
        LoadedResults,
        LoadedNoResults,
        LoadStoreFront,
        LoadPid
    }
}
