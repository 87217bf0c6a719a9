namespace TelmeZo.Enumerations
{
    /// <summary>
    /// The image shown at the top of a page opened as a pop-up: a chevron that closes it, or none.
    /// </summary>
    public enum PopUpHeaderImageType
    {
        None,
        CheveronDown
    }
}
