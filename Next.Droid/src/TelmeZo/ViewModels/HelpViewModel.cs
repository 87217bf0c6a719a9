/*
 * Loads the help topic list for the help screen, then fills in each topic's sections with a
 * separate request per topic, and publishes the result through HelpTopics, whose setter raises a
 * change notification. When the ZendeskHelpPage feature is active, the contact-us and faq topics
 * are dropped from the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels
{
    public class HelpViewModel : BaseViewModel
    {
        private readonly IFeatureService _featureService;
        private readonly IHelpService _helpService;

        private List<HelpTopic> helpTopics;

        public List<HelpTopic> HelpTopics
        {
            get => helpTopics;
            private set => RaiseAndUpdate(ref helpTopics, value, nameof(HelpTopics));
        }

        public HelpViewModel(IFeatureService featureService, IHelpService helpService)
        {
            _featureService = featureService;
            _helpService = helpService;

            ScreenName = "Help";
            PixelScreenName = "help";
        }

        public string SelectedHelpTopicId { get; set; }

        public override async Task InitAsync()
        {
            //Get page data
            var helpTopicsTask = _helpService.GetAllHelpTopicsAsync();
            await TaskRunner.RunSafe(helpTopicsTask);
            // The outcome of the list request is read from the task's status after RunSafe, so a
            // failed or cancelled load leaves HelpTopics unchanged and only writes the exception
            // to the console.
            if (helpTopicsTask.IsCompleted && !helpTopicsTask.IsFaulted && !helpTopicsTask.IsCanceled)
            {
                var htResults = helpTopicsTask.Result;
                if (htResults != null)
                {
                    foreach (HelpTopic helpTopic in htResults)
                    {
                        // Sections are fetched one topic at a time, in list order; a topic whose
                        // request fails or returns null keeps its existing Sections.
                        var helpTopicsSectionTask = _helpService.GetHelpTopicAsync(helpTopic.Id);
                        await TaskRunner.RunSafe(helpTopicsSectionTask);

                        if (!helpTopicsSectionTask.IsCompleted ||
                            helpTopicsSectionTask.IsFaulted ||
                            helpTopicsSectionTask.IsCanceled ||
                            helpTopicsSectionTask.Result == null)
                        {
                            continue;
                        }

                        helpTopic.Sections = helpTopicsSectionTask.Result.Sections;
                    }

                    //FAQ and Contact Us are in the Zendesk response, so we don't need to load them manually when Zendesk is enabled
                    if (_featureService.IsFeatureActive("ZendeskHelpPage"))
                    {
                        htResults = htResults.Where(x => x.Id != "contact-us" && x.Id != "faq").ToList();
                    }
                }

                // A null result from the list request still reaches this point, so HelpTopics is
                // set to null.
                HelpTopics = htResults;
            }
            else
            {
                System.Console.WriteLine(helpTopicsTask.Exception);
            }
        }
    }
}
