namespace AlmeTix.Shared.Albevio
{
    /// <summary>
    /// Story Event type.
    /// </summary>
    public enum AlbevioEventType
    {
        /// <summary>
        /// default value, ignore if you receive this
        /// </summary>
        Ignored = 0,

        /// <summary>
        /// call when openGroup method triggered
        /// </summary>
        GroupOpened = 1,

        /// <summary>
        /// call when a new story shows up on screen
        /// </summary>
        StoryViewed = 2,

        /// <summary>
        /// call when story is closed
        /// </summary>
        StoryClosed = 3,

        /// <summary>
        /// call when a story is completed
        /// </summary>
        StoryCompleted = 4,

        /// <summary>
        /// call when user navigates to next story from current story
        /// e.g. story is not finished and clicked next button
        /// </summary>
        StoryNextClicked = 5,

        /// <summary>
        /// call when a story is viewed and user tapped on call-to-action button
        /// </summary>
        StoryCtaClicked = 6,

        /// <summary>
        /// call when user finished the group
        /// </summary>
        StoryGroupCompleted = 7,

        /// <summary>
        /// Call when user closes viewer before completing all the stories in the group
        /// </summary>
        StoryGroupClosed = 8,

        /// <summary>
        /// Call when a story is viewed and user clicked on product tagged button
        /// </summary>
        StoryProductTagClicked = 9,

        /// <summary>
        /// Call when a story is viewed and user interacted with product card
        /// </summary>
        StoryProductCardClicked = 10,

        /// <summary>
        /// Call when a story is viewed and user swiped up to next story
        /// </summary>
        StoryNextSwiped = 11,
    }

    /// <summary>
    /// Media Type
    /// </summary>
    public enum AlbevioMediaType
    {
        /// <summary>
        /// Fallback for media types this enum does not list.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// media object is an image
        /// </summary>
        Image = 1,

        /// <summary>
        /// media object is a video
        /// </summary>
        Video = 2
    }
}
