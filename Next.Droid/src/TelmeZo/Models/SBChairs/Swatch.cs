/*
 * Represents one swatch choice under a parent id, as an ISBCBaseItem: its title, selected flag,
 * ordering sequence, price, delivery weeks and text, link and image file name.
 */
using TelmeZo.Services.Interfaces;

namespace TelmeZo.Models.SBChairs
{
    public class Swatch: ISBCBaseItem
    {
        public int ParentId { get; set; }
        public string Title { get; set; }
        public bool Selected { get; set; }
        public int Sequence { get; set; }
        public double Price { get; set; }
        public int DeliveryWeeks { get; set; }
        public string Url { get; set; }
        public string ImageFileName { get; set; }
        public string DeliveryDesc { get; set; }
    }
}
