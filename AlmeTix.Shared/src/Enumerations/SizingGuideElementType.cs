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

        // The names the sizing guide view model and its adapter give the same rows.
        Logo = SizingGuideHeaderImageElement,
        SwitchesLinks = SizingGuideControlsElement,
        Controls = SizingGuideControlsElement,
        Table = SizingGuideTableElement,
        Measurements = SizingGuideTableElement,
        Instructions = SizingGuideHowToMeasureElement,
        HowToMeasure = SizingGuideHowToMeasureElement,
        Error = SizingGuideErrorAlert,
    }
}
