namespace AlmeTix.Shared.ColorPopup
{
    /// <summary>
    /// Receives the colour popup's two outcomes: closing it, or confirming a selected colour.
    /// </summary>
    public interface IColorPopupListener
    {
        void ClosePopup();
        void ConfirmColorSelection(ColorPopupOption selectedColor);
    }
}
