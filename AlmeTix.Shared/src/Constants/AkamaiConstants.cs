namespace AlmeTix.Shared.Constants
{
	public class AkamaiConstants
	{
        //Matching pattern used for replacing images. Only matches if images use '/altitemxxx/' path
        public const string AkamaiMatchingPattern = @"(^https://|http://)(cdn2|mcdn|www|xcdn)(.store.example)";
        /// <summary>
        /// The whole segment, slashes included, is replaced, e.g. "/AltItemThumb/" becomes
        /// "/AltItemZoom/".
        /// </summary>
        public const string ImagePathMatchingPattern = @"/AltItem(Search|Shot|Thumb)/";
        public const string ImagePathReplacement = @"/AltItemZoom/";

        //Pixel values for different image thumbnail sizes
        public const int PdpImageLowResolution = 364;
        /// <summary>
        /// High resolution is double the low one here (364 to 728) and for IntelRecs (144 to 288).
        /// </summary>
        public const int PdpImageHighResolution = 728;
        public const int ZoomImageThumbnailResolution = 256;
        public const int FavoritesLowResolution = 182;
        public const int FavoritesHighResolution = 560;
        public const int CountryImageResolution = 60;
        public const int IntelRecsImageLowResolution = 144;
        public const int IntelRecsImageHighResolution = 288;
        public const int BagImageResolution = 132;
    }
}
