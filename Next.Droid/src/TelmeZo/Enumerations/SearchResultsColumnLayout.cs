namespace TelmeZo.Enumerations
{
    /// <summary>
    /// Columns of the results grid; the number is the column count, Undefined (0) falls back to one.
    /// </summary>
    public enum SearchResultsColumnLayout
    {
        Undefined = 0,
        OneColumn = 1,
        TwoColumn = 2,
        ThreeColumn = 3,
        FourColumn = 4
    }
}
