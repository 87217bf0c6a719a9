/*
 * Describes one option picker: its title, cell type, sections of items, and the current selection
 * held as a string.
 */
using System.Collections.Generic;

namespace TelmeZo.Models.SBChairs
{
    public class Options
    {
        public string DisplayTitle { get; set; }
        public CellType CellType { get; set; }
        public List<OptionSections> OptionSections { get; set; }
        public string CurrentSelection { get; set; }
    }
}
