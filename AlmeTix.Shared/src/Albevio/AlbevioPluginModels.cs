using System.Collections.Generic;

namespace AlmeTix.Shared.Albevio
{
    /// <summary>
    /// Analytics callbacks for Albevio interactions, each passing the group and story involved.
    /// </summary>
    public interface IAlbevioAnalytics
    {
        /// <summary>
        /// Loaded Albevio view
        /// </summary>
        void TrackAlbevioLoaded(IReadOnlyList<IAlbevioGroup> groups);

        /// <summary>
        /// User selected a group
        /// </summary>
        void TrackGroupSelected(IAlbevioGroup group, long position);

        /// <summary>
        /// User has not interacted with Albevio
        /// </summary>
        void TrackNoInteraction(IAlbevioGroup group, IAlbevioStory story, AlbevioEventType eventAction);

        /// <summary>
        /// User interacted with a Call to Action button on a story
        /// </summary>
        void TrackCtaInteraction(IAlbevioGroup group, IAlbevioStory story);

        /// <summary>
        /// User interacted with a Product Tag on a story
        /// </summary>
        void TrackProductTagInteraction(IAlbevioGroup group, IAlbevioStory story);

        /// <summary>
        /// User interacted with a Product Card on a story
        /// </summary>
        void TrackProductCardInteraction(IAlbevioGroup group, IAlbevioStory story);
    }

    /// <summary>
    /// A group of stories as reported by the Albevio plugin.
    /// </summary>
    public interface IAlbevioGroup
    {
        /// <summary>
        /// Display title of the group.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Albevio group unique identifier
        /// </summary>
        string UniqueId { get; }

        /// <summary>
        /// A list of <see cref="IAlbevioStory"/>
        /// that belongs to this group.
        /// </summary>
        IReadOnlyList<IAlbevioStory> Stories { get; }

        /// <summary>
        /// Group's position.
        /// </summary>
        long Index { get; }
    }

    /// <summary>
    /// Represents one story
    /// </summary>
    public interface IAlbevioStory
    {
        /// <summary>
        /// Unique identifier of the story.
        /// </summary>
        string UniqueId { get; }

        /// <summary>
        /// Media shown in the story; its Type and MaxTime describe how it plays.
        /// </summary>
        IAlbevioStoryMedia Media { get; }

        /// <summary>
        /// Total seconds that spent on this story
        /// </summary>
        int CurrentTime { get; }

        /// <summary>
        /// The percentage of the time that the user spent on this story
        /// </summary>
        int PercentageWatched { get; }
    }

    /// <summary>
    /// Media of a story; the MaxTime of an image is fixed, so only video durations vary.
    /// </summary>
    public interface IAlbevioStoryMedia
    {
        /// <summary>
        /// Action Url of associated media
        /// </summary>
        string ActionUrl { get; }

        /// <summary>
        /// <see cref="AlbevioMediaType"/> of <see cref="IAlbevioStoryMedia"/>
        /// </summary>
        AlbevioMediaType Type { get; }

        /// <summary>
        /// The list of interaction types related to the media.
        /// </summary>
        IReadOnlyList<AlbevioInteractionType> InteractionTypes { get; }

        /// <summary>
        /// Maximum length of story in seconds
        /// <br/>
        /// Note: Images stories are always 7 seconds long.
        /// </summary>
        int MaxTime { get; }
    }
}
