using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Exponea;
using ExponeaSDK.Models;
using Newtonsoft.Json;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Exponea.AppInbox
{
    /// <summary>
    /// The app inbox as the Exponea SDK keeps it, newest first. Deleted messages are remembered on
    /// the device and left out of later fetches.
    /// </summary>
    public class ExponeaAppInboxService : IExponeaAppInboxService
    {
        private const string DeletedMessagesKey = "deletedAppInboxMessages";

        private readonly IExponeaSdk _exponea;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private Dictionary<string, MessageItem> _items;
        private List<ExponeaAppInboxMessage> _messages;

        public ExponeaAppInboxService(IExponeaSdk exponea, IKeyValueStorageService keyValueStorageService)
        {
            _exponea = exponea;
            _keyValueStorageService = keyValueStorageService;
        }

        public async Task<List<ExponeaAppInboxMessage>> GetMessagesAsync(bool forceRefresh)
        {
            if (_messages == null || forceRefresh)
            {
                var deleted = await _keyValueStorageService.LocalGetAsync(DeletedMessagesKey, new List<string>());
                var items = (await _exponea.FetchAppInbox()).Where(item => !deleted.Contains(item.Id)).ToList();
                _items = items.ToDictionary(item => item.Id);
                _messages = items.Select(ToMessage).OrderByDescending(message => message.ReceivedTime).ToList();
            }

            return new List<ExponeaAppInboxMessage>(_messages);
        }

        public async Task MarkAppInboxMessageAsReadAsync(ExponeaAppInboxMessage message)
        {
            if (_items != null && _items.TryGetValue(message.Id, out var item))
            {
                await _exponea.MarkAppInboxAsRead(item);
            }

            message.IsRead = true;
        }

        public int GetUnreadPriorityMessagesCount() =>
            _messages?.Count(message => !message.IsRead && message.Priority > 0) ?? 0;

        public async Task DeleteMessageAsync(ExponeaAppInboxMessage message)
        {
            var deleted = await _keyValueStorageService.LocalGetAsync(DeletedMessagesKey, new List<string>());
            deleted.Add(message.Id);
            await _keyValueStorageService.LocalInsertAsync(DeletedMessagesKey, deleted);
            _messages?.RemoveAll(m => m.Id == message.Id);
        }

        private static ExponeaAppInboxMessage ToMessage(MessageItem item)
        {
            string Text(string key) => item.Content.TryGetValue(key, out var value) ? value?.ToString() : null;

            return new ExponeaAppInboxMessage
            {
                Id = item.Id,
                Title = Text("title"),
                SubHeader = Text("pre_header"),
                Image = Text("image"),
                ContentHtml = Text("message"),
                DeepLink = Text("url"),
                Priority = int.TryParse(Text("priority"), out var priority) ? priority : 0,
                ConsentCategory = Text("consent_category"),
                Attributes = JsonConvert.SerializeObject(item.Content),
                IsRead = item.Read,
                ReceivedTime = item.ReceivedTime
            };
        }
    }
}
