/*
 * A plain data holder for one search result item, with image URLs, name, price, item numbers,
 * colour, ratings, swatch, fit and a favourite flag.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace TelmeZo.Services.Interfaces
{
    public class IQBSearchItem
    {
        /// <summary>
        /// The three image URL properties start as the literal text "null", not a null reference,
        /// so a null check cannot tell that an image is unset.
        /// </summary>
        public string PrimaryImageUrl { get; set; } = "null";
        public string PrimaryAltImageUrl { get; set; } = "null";
        public string SecondaryAltImageUrl { get; set; } = "null";
        /// <summary>
        /// Nests further items of the same type. It is null until assigned.
        /// </summary>
        public List<IQBSearchItem> Colours { get; set; }
        public string ApiUrl { get; set; }
        public string Url { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        public string ItemNumber { get; set; }
        public string Colour { get; set; }
        public ItemRatings Ratings { get; set; }
        public string SwatchImage { get; set; }
        public string ItemFit { get; set; }
        public string TallItemNumber { get; set; }
        public string PetiteItemNumber { get; set; }
        public string PlusItemNumber { get; set; }
        public string MaternityItemNumber { get; set; }
        public bool IsFavourite { get; set; }
    }
}
