/*
 * Bag and save-for-later outcomes plus Error; RemovedFromBag is the zero default.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum NotificationMessageAction
    {
        RemovedFromBag,
        AddedToBag,
        RemovedFromSaveForLater,
        AddToSaveForLater,
        Error,
        RemovedWithUndoButton
    }
}
