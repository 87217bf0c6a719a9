namespace TelmeZo.Models.SBChairs
{
    /// <summary>
    /// One product image or video. Key names the image's role (e.g. "SideTabSwatchImage");
    /// ImagePath tells lifestyle shots, whose sized versions are made from Image and
    /// ImageFilename, from shots that carry ImageThumb and ImageZoom.
    /// </summary>
    public class ItemImagery
    {
        public string Key { get; set; }
        public string Image { get; set; }
        public string ImageThumb { get; set; }
        public string ImageZoom { get; set; }
        public string ImagePath { get; set; }
        public string ImageFilename { get; set; }
        public bool IsVideo { get; set; }
        public string VideoUrl { get; set; }
    }
}
