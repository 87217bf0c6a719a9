/*
 * Groups a list of swatches under one id, with a shared title, price, ordering sequence, material,
 * composition text and description, and ties the group to a parent id.
 */
using System.Collections.Generic;

namespace TelmeZo.Models.SBChairs
{
    public class SwatchGroup
    {
        public int ParentId { get; set; }
        public int ID { get; set; }
        public string Title { get; set; }
        public double Price { get; set; }
        public int Sequence { get; set; }
        public string Material { get; set; }
        public string CompositionString { get; set; }
        public string Description { get; set; }
        public List<Swatch> Swatches { get; set; }
    }
}
