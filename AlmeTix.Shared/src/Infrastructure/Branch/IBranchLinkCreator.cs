/*
 * Builds a link string from an item number, a title and an image URL.
 */
namespace AlmeTix.Shared.Infrastructure.Branch
{
    public interface IBranchLinkCreator
    {
        string CreateBranchLink(string itemNumber, string title, string imageUrl);
    }
}
