namespace AlmeTix.Android.Controls
{
    /// <summary>
    /// Gives the colour of the selected-tab indicator for each tab position.
    /// </summary>
    public interface ITabColorizer
    {
        int GetIndicatorColor(int position);
    }
}
