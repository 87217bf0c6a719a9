namespace AlmeTix.Shared.Albevio
{
    /// <summary>
    /// Determines the animation styling for one group through
    /// <see cref="IStoriesComponentProps.StoryGroupAnimation"/> or different animation types via
    /// <see cref="IStoriesGroupComponentProps.StoryGroupAnimation"/>.
    /// </summary>
    public enum StoryGroupAnimation
    {
        /// <summary>
        /// Hide story group animation type
        /// </summary>
        Disabled,

        /// <summary>
        /// Shows a border rotation animation around the group image
        /// </summary>
        BorderRotation
    }
}
