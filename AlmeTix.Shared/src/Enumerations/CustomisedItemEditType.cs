namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// How a customised item can be edited; Live means editing with a live preview.
    /// </summary>
    public enum CustomisedItemEditType
    {
        None,
        Live,
        NonLive,
        // Where the full-screen personalisation editor was opened from (PersonalisedItemViewModel).
        FromBag,
        FromNewPDP
    }
}
