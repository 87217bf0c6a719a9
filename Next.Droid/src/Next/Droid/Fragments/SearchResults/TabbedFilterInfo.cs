namespace Next.Droid.Fragments.SearchResults
{
    /// <summary>
    /// What the tabbed filters screen keeps about its tabs; the screen declares a field of it and
    /// reads nothing from it yet.
    /// </summary>
    public class TabbedFilterInfo
    {
    }
}
