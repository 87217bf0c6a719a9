/*
 * Single synchronous call asking the implementer to refresh notifications.
 */
namespace AlmeTix.Shared.Exponea.AppInbox
{
    public interface INotificationsRefresher
    {
        void RefreshNotifications();
    }
}
