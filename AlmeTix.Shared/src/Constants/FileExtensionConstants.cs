/*
 * Holds the JPEG file extension, leading dot included.
 */
namespace AlmeTix.Shared.Constants
{
    public class FileExtensionConstants
    {
        public const string Jpg = ".jpg";
    }
}
