/*
 * Groups a titled list of SBCItem entries, with its source, into one options section.
 */
using System.Collections.Generic;

namespace TelmeZo.Models.SBChairs
{
    public class OptionSections
    {
        public string Title { get; set; }
        public string Source { get; set; }
        public List<SBCItem> Items { get; set; }
    }
}
