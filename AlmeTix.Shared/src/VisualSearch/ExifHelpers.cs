using System;

namespace AlmeTix.Shared.VisualSearch
{
    /// <summary>
    /// Marked as flags, so values can be combined once further options are added.
    /// </summary>
    [Flags]
    public enum ExifLoadOptions
    {
        CreateEmptyBlock = 1
    }

    /// <summary>
    /// Error codes for loading or saving EXIF data.
    /// </summary>
    public enum ExifErrCode
    {
        InternalError,               // Unexpected error.
        ImageTypeIsNotSupported,
        ImageHasUnsupportedFeatures,
        InternalImageStructureIsWrong,
        ExifBlockHasIllegalContent,
        ExifDataAreTooLarge,
        ImageTypesDoNotMatch
    };

    /// <summary>
    /// Byte order of the EXIF block.
    /// </summary>
    public enum ExifByteOrder
    {
        LittleEndian,
        BigEndian
    };

    public enum ExifIfd // Image File Directory type (file directory data).
    {
        PrimaryData,    // Normal text data of the image.
        PrivateData,    // Exif data which are specific to the camera.
        GpsInfoData,    // GPS data.
        Interoperability, // Interoperability data.
        ThumbnailData   // Data of a thumbnail. It does not copy thumbnail image, just data about it.
    }

    public enum ExifDateFormat
    {
        DateAndTime,
        DateOnly
    }
}
