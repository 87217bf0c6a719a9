using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One storefront image for one orientation ("portrait" or "landscape"), with the image map
    /// laid over it. The first entry of ImageSizes is the width the map coordinates are relative to.
    /// </summary>
    public class StorefrontContent
    {
        public string Img { get; set; }
        public string ImgOrientation { get; set; }
        public List<string> ImageSizes { get; set; } = new List<string>();
        public List<MapArea> Map { get; set; } = new List<MapArea>();
    }
}
