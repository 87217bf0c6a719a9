using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A catalogue spread: the book and page it is printed on, and its shots. A product page
    /// reference is the book, the page, "s" and the shot's sequence joined together.
    /// </summary>
    public class Spread
    {
        public string Book { get; set; }
        public string Page { get; set; }
        public List<Shot> Shots { get; set; } = new List<Shot>();
    }
}
