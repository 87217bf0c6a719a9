/*
 * Holds a generic error title and its follow-up message.
 */
namespace AlmeTix.Shared.Constants
{
    public class NotificationText
    {
        public const string AnErrorOccurred = "An Error Occurred";
        public const string PleaseTryAgainLater = "Please Try Again Later";
    }
}
