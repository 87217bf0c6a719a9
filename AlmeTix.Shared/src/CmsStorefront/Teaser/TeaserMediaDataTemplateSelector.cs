using AlmeTix.Shared.CmsContent.Module;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.Teaser
{
    /// <summary>
    /// Teaser Media Data Template Selector for gif, video and picture
    /// </summary>
    public class TeaserMediaDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Const value for mime type gif comparing
        /// </summary>
        public const string MimeTypeGif = "image/gif";
        /// <summary>
        /// Picture data template
        /// </summary>
        public DataTemplate CmsPictureDataTemplate { get; set; }
        /// <summary>
        /// Gif data template
        /// </summary>
        public DataTemplate CmsGifPictureDataTemplate { get; set; }
        /// <summary>
        /// Video data template
        /// </summary>
        public DataTemplate VideoTemplate { get; set; }
        /// <summary>
        /// Text data template
        /// </summary>
        public DataTemplate TextTemplate { get; set; }
        /// <summary>
        /// Text with target data template
        /// </summary>
        public DataTemplate TextWithTargetTemplate { get; set; }
        /// <summary>
        /// Overrided on select template function
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Null or any other item type gets no template.
            if (!(item is CmsModuleItem CmsItem))
                return null;

            // The picture is checked before the video, so an item that has both always gets a
            // picture template and never the video template.
            if (CmsItem.Picture != null)
            {
                // This is an exact, case-sensitive string comparison, so "image/GIF" or a MIME
                // type with parameters gets the still picture template.
                if (CmsItem.Picture.MimeType == MimeTypeGif)
                {
                    return CmsGifPictureDataTemplate;
                }
                else
                {
                    return CmsPictureDataTemplate;
                }
            }

            if (CmsItem.Video != null)
                return VideoTemplate;

            // Items with neither a picture nor a video fall back to text.
            return TextTemplate;
        }
    }
}
