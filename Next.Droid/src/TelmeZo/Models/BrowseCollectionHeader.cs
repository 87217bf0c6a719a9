/*
 * Holds a story name, collection, item count and column span.
 */
namespace TelmeZo.Models
{
    public class BrowseCollectionHeader
    {
        public int ColumnSpan { get; set; }

        public int CollectionCount { get; set; }
        public string Collection { get; set; }
        public string StoryName { get; set; }

        /// <summary>
        /// Shows the count only when it is positive: "Denim" with 12 gives "Denim (12)", and with 0
        /// gives just "Denim".
        /// </summary>
        public override string ToString()
        {
            if (CollectionCount > 0)
            {
                return $"{StoryName} ({CollectionCount})";
            }
            return StoryName;
        }
    }
}
