namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// How a customised item can be edited; Live means editing with a live preview.
    /// </summary>
    public enum CustomisedItemEditType
    {
        None,
        Live,
        NonLive
    }
}
