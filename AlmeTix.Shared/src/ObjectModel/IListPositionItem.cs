/*
 * Lets a list item carry its position in a list; Unknown is the default zero.
 */
namespace AlmeTix.Shared.ObjectModel
{
    public interface IListPositionItem
    {
        ListPosition ListPosition {get; set; }
    }

    public enum ListPosition { Unknown, Start, Middle, End, Single };
}
