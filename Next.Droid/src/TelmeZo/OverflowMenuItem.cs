/*
 * Entry for an overflow menu: its title, a country-selector flag, accessibility id and selection
 * callback.
 */
using System;

namespace TelmeZo
{
    public class OverflowMenuItem
    {
        public string Title { get; set; }
        public bool CountrySelector { get; set; }
        public Action OnSelected { get; set; }
        public string AccessibilityId { get; set; }

        public OverflowMenuItem()
        {

        }
    }
}
