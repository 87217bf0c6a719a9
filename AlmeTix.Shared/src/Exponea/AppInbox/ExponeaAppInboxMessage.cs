using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Exponea.AppInbox
{
    /// <summary>
    /// Inbox message that also gives a localized label for how long ago it arrived.
    /// </summary>
    public class ExponeaAppInboxMessage
    {
        /// <summary>
        /// Resolved as each message is constructed, so the container must be ready before messages
        /// are created or deserialized.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        //
        // Summary:
        //     unique id of message
        //
        // Remarks:
        //     automatically passed in track call if opened from AppInbox and Deeplink contains
        //     &xnpe_cmp=
        public string Id { get; set; }

        //
        // Summary:
        //     title to be displayed
        public string Title { get; set; }

        //
        // Summary:
        //     subheader to be displayed
        public string SubHeader { get; set; }

        //
        // Summary:
        //     image url
        public string Image { get; set; }

        //
        // Summary:
        //     html content of message, // requires no-ui mode
        public string ContentHtml { get; set; }

        //
        // Summary:
        //     content as serialized json, example: "imageUrl":"https://exponea.com/image.png","text":"Hello
        //     {firstname} {lastname}"
        public string Attributes { get; set; }

        //
        // Summary:
        //     has been read or not
        public bool IsRead { get; set; }

        //
        // Summary:
        //     received time in seconds from unix epoch time
        public double ReceivedTime { get; set; }

        //
        // Summary:
        //     can be empty
        public string DeepLink { get; set; }

        //
        // Summary:
        //     priority if set in message
        public int Priority { get; set; }

        //
        // Summary:
        //     consent category
        public string ConsentCategory { get; set; }

        public string DisplayTime
        {
            get
            {
                // Fractional seconds are truncated before conversion.
                var receivedDate = DateTimeOffset.FromUnixTimeSeconds((long)ReceivedTime).UtcDateTime;
                // A future received time gives a negative span, which falls through to "just now".
                var timeDifference = DateTimeOffset.UtcNow - receivedDate;

                // Counts whole weeks, rounded down: 13 days reads "a week ago" and 14 days "2
                // weeks ago".
                if (timeDifference.TotalDays >= 7)
                {
                    int week = (int)(timeDifference.TotalDays / 7.0);
                    // The count is part of the translation key, so each count needs its own entry.
                    return week == 1 ? _translationProvider.Translate($"a week ago") : _translationProvider.Translate($"{week} weeks ago");
                }

                // Under seven days: 1.9 days reads "yesterday" and 2 days "2 days ago".
                if (timeDifference.TotalDays >= 1)
                {
                    int days = (int)timeDifference.TotalDays;
                    return days == 1 ? _translationProvider.Translate($"yesterday") : _translationProvider.Translate($"{days} days ago");
                }

                // Hours and minutes are truncated the same way. 90 minutes reads "an hour ago",
                // and 59 seconds reads "just now".
                if (timeDifference.TotalHours >= 1)
                {
                    int hours = (int)timeDifference.TotalHours;
                    return hours == 1 ? _translationProvider.Translate($"an hour ago") : _translationProvider.Translate($"{hours} hours ago");
                }

                if (timeDifference.TotalMinutes >= 1)
                {
                    int mins = (int)timeDifference.TotalMinutes;
                    return mins == 1 ? _translationProvider.Translate($"a minute ago") : _translationProvider.Translate($"{mins} minutes ago");
                }

                return _translationProvider.Translate($"just now");
            }
        }
    }
}
