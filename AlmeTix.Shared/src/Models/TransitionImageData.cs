namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The native image view a product image was shown in and its URL, handed to the next page so
    /// the image can move across in the page transition.
    /// </summary>
    public class TransitionImageData
    {
        public TransitionImageData(object imageView, string imageSourceUrl)
        {
            ImageView = imageView;
            ImageSourceUrl = imageSourceUrl;
        }

        public object ImageView { get; }
        public string ImageSourceUrl { get; }
    }
}
