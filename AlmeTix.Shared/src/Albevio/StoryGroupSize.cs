namespace AlmeTix.Shared.Albevio
{
    /// <summary>
    /// Determines the group's size through <see cref="IStoriesComponentProps.StoryGroupSize"/> or
    /// <see cref="IStoriesGroupComponentProps.StoryGroupSize"/>.
    /// The specified size is used to determine component size on screen.
    /// </summary>
    public enum StoryGroupSize
    {
        /// <summary>
        /// For banners size can be determined using the values from
        /// <see cref="IStoriesComponentProps.CustomItemWidth"/> and
        /// <see cref="IStoriesComponentProps.CustomItemHeight"/>
        /// </summary>
        Small,

        /// <summary>
        /// For tray sizes can be determined using the values from
        /// <see cref="IStoriesComponentProps.CustomItemWidth"/> and
        /// <see cref="IStoriesComponentProps.CustomItemHeight"/>
        /// </summary>
        Large,

        /// <summary>
        /// Determined group size will be applied per story group.
        /// Group size can be determined using <see cref="IStoriesGroupComponentProps.GroupSize"/>
        /// and <see cref="IStoriesGroupComponentProps.CustomGroupSize"/>
        /// </summary>
        Custom
    }
}
