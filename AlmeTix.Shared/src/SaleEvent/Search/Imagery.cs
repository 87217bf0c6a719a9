/*
 * Image set for a search result item: a title, large, thumbnail and swatch image strings, plus
 * alternative images that default to an empty list.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public class Imagery
    {
        public string? Title { get; set; }
        public string? LargeImage { get; set; }
        public string? ThumbImage { get; set; }
        public string? SwatchImage { get; set; }
        public IReadOnlyList<string> AltImages { get; set; } = Array.Empty<string>();
    }
}
