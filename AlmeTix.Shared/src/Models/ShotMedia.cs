using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A product's images: file names under one base URL, and the image types that may be asked of
    /// them.
    /// </summary>
    public class ShotMedia
    {
        public string ImageBaseUrl { get; set; }
        public List<string> ValidImageTypes { get; set; } = new List<string>();
        public List<MediaItem> MediaItems { get; set; } = new List<MediaItem>();
    }

    public class MediaItem
    {
        public string FileName { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
