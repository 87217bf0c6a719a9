/*
 * Collects a product's display data: name, price, descriptions, composition, style ID, media,
 * logos and sub-styles; both lists start empty rather than null.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace TelmeZo.Models
{
    public class ProductInfo
    {
        public List<Logo> Logos { get; set; } = new List<Logo>();
        public string Name { get; set; }
        public string Price { get; set; }
        public string DescriptionText { get; set; }
        public string ShortDescription { get; set; }
        public string Composition { get; set; }
        public List<SubStyle> SubStyle { get; set; } = new List<SubStyle>();
        public string StyleID { get; set; }
        public ShotMedia Media { get; set; }
    }
}
