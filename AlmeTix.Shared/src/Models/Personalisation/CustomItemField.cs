
/*
 * One named value of a custom item, with both parts kept as strings.
 */
namespace AlmeTix.Shared.Models.PersonalisedItems
{
    public class CustomItemField
    {
        public string Field { get; set; }
        public string Value { get; set; }

        public CustomItemField()
        {
        }
    }
}
