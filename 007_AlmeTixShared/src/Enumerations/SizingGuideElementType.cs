namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// Kind of element in a sizing guide, error alert included.
    /// </summary>
    public enum SizingGuideElementType
    {
        SizingGuideHeaderImageElement,
        SizingGuideControlsElement,
        SizingGuideTableElement,
        SizingGuideHowToMeasureElement,
        SizingGuideErrorAlert,
    }
}
