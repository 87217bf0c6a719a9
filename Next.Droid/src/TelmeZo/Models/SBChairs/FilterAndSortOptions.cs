/*
 * Holds one sort or filter choice: a value plus its display text.
 */
namespace TelmeZo.Models.SBChairs
{
    public class FilterAndSortOptions
    {
        public string Value { get; set; }
        public string DisplayName { get; set; }
    }
}
