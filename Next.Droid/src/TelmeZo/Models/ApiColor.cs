/*
 * Holds the links, name, price, item number, colour, search image and option strings of one item;
 * Options starts as an empty list, not null.
 */
using System.Collections.Generic;

namespace TelmeZo.Models
{
    public class ApiColor
    {
        public string ApiUrl { get; set; }
        public string Url { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        public string ItemNumber { get; set; }
        public List<string> Options { get; set; } = new List<string>();
        public string Color { get; set; }
        public string SearchImage { get; set; }
    }
}
