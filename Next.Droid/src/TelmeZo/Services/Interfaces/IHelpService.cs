using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeZo.Models;

namespace TelmeZo.Services.Interfaces
{
    /// <summary>
    /// The help API: the list of topics, and one topic with its sections.
    /// </summary>
    public interface IHelpService
    {
        void ResetService();

        Task<List<HelpTopic>> GetAllHelpTopicsAsync();

        Task<HelpTopic> GetHelpTopicAsync(string topicName);
    }
}
