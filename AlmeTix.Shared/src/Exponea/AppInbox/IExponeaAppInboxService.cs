/*
 * App inbox messages: fetch that can force a refresh, mark read and delete run asynchronously; the
 * unread priority count is synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Exponea.AppInbox
{
    public interface IExponeaAppInboxService
    {
        Task<List<ExponeaAppInboxMessage>> GetMessagesAsync(bool forceRefresh);
        Task MarkAppInboxMessageAsReadAsync(ExponeaAppInboxMessage message);
        int GetUnreadPriorityMessagesCount();
        Task DeleteMessageAsync(ExponeaAppInboxMessage message);
    }
}
