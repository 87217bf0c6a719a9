namespace TelmeZo.Enumerations
{
    /// <summary>
    /// Rows of the saved-for-later part of the bag.
    /// </summary>
    public enum SavedForLaterCellType
    {
        SaveForLaterHeader,
        SavedItem,
        SaveForLaterFooter
    }
}
