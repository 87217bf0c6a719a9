namespace AlmeTix.Android.AndroidInterfaceImplementations.Interfaces
{
    /// <summary>
    /// Marks a tab's root page that is kept while the tab is hidden; a root page without it is
    /// built again each time its tab appears (FragmentNavigationController).
    /// </summary>
    public interface IPersisted
    {
    }
}
