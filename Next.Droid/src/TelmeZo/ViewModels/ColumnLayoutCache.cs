/*
 * Pairs a cached results column layout with the screen orientation it was saved under.
 */
using Akavache;
using TelmeZo.Enumerations;
using AlmeTix.Shared.Enumerations;

namespace TelmeZo.ViewModels
{
    public class ColumnLayoutCache
    {
        public SearchResultsColumnLayout? ColumnLayout { get; set; }

        public Orientation? Orientation { get; set; }
    }
}
