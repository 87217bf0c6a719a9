/*
 * Item fields with settable department and category, a support check, and a find similar call
 * whose size may be null.
 */
namespace AlmeTix.Shared.FindSimilar
{
    public interface IFindSimilarItemContext
    {
        string ItemCode { get; }
        string ItemName { get; }
        string ImageUrl { get; }
        string Department { get; set; }
        string Category { get; set; }
        void ExecuteFindSimilar(FindSimilarSize size = null);
        bool IsDepartmentAndCategorySupported();
    }
}
