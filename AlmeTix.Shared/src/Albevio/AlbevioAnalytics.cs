using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Albevio
{
    /// <summary>
    /// Sends Albevio stories events to Firebase as one "albevio" event whose action parameter
    /// names what happened, with the albevio_ parameters of the group and story.
    /// </summary>
    public class AlbevioAnalytics : IAlbevioAnalytics
    {
        private readonly IAnalyticsService _analyticsService;

        public AlbevioAnalytics(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

        public void TrackAlbevioLoaded(IReadOnlyList<IAlbevioGroup> groups)
            => Send("loaded", new Dictionary<object, object>
            {
                [AnalyticsConstants.Albevio.GroupName] = string.Join(",", groups?.Select(group => group.Title) ?? Enumerable.Empty<string>())
            });

        public void TrackGroupSelected(IAlbevioGroup group, long position)
        {
            var attributes = Attributes(group, null);
            attributes[AnalyticsConstants.Albevio.OrderNumber] = position.ToString();
            Send("group selected", attributes);
        }

        public void TrackNoInteraction(IAlbevioGroup group, IAlbevioStory story, AlbevioEventType eventAction)
        {
            if (eventAction == AlbevioEventType.Ignored)
            {
                return;
            }
            Send(eventAction.ToString(), Attributes(group, story));
        }

        public void TrackCtaInteraction(IAlbevioGroup group, IAlbevioStory story)
        {
            var attributes = Attributes(group, story);
            attributes[AnalyticsConstants.Albevio.Url] = story?.Media?.ActionUrl;
            Send(AlbevioEventType.StoryCtaClicked.ToString(), attributes);
        }

        public void TrackProductTagInteraction(IAlbevioGroup group, IAlbevioStory story)
            => Send(AlbevioEventType.StoryProductTagClicked.ToString(), Attributes(group, story));

        public void TrackProductCardInteraction(IAlbevioGroup group, IAlbevioStory story)
            => Send(AlbevioEventType.StoryProductCardClicked.ToString(), Attributes(group, story));

        private static Dictionary<object, object> Attributes(IAlbevioGroup group, IAlbevioStory story)
        {
            var attributes = new Dictionary<object, object>
            {
                [AnalyticsConstants.Albevio.GroupId] = group?.UniqueId,
                [AnalyticsConstants.Albevio.GroupName] = group?.Title
            };
            if (story != null)
            {
                attributes[AnalyticsConstants.Albevio.StoryId] = story.UniqueId;
                attributes[AnalyticsConstants.Albevio.ContentType] = story.Media?.Type.ToString();
                attributes[AnalyticsConstants.Albevio.InteractionType] = string.Join(",", story.Media?.InteractionTypes ?? new List<AlbevioInteractionType>());
                attributes[AnalyticsConstants.Albevio.Watched] = story.PercentageWatched.ToString();
            }
            return attributes;
        }

        private void Send(string action, Dictionary<object, object> attributes)
        {
            attributes[AnalyticsConstants.Albevio.Action] = action;
            _analyticsService.SendEventToFirebase(AnalyticsConstants.Albevio.EventName, attributes);
        }
    }
}
