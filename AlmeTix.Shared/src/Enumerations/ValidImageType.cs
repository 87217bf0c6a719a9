/*
 * Image kinds numbered 0 to 21 in order; their mixed casing and underscores matter, since ToString
 * returns each name exactly as written.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ValidImageType
    {
        MiniShot,
        ShotView,
        ShotZoom,
        Sale,
        SaleZoom,
        iPhoneZoom,
        AltItemThumb,
        AltItemShot,
        AltItemZoom,
        Item_Product,
        Item_Zoom,
        Item_Thumbnail,
        ThumbnailView,
        ThumbColorBg,
        full,
        thumb,
        Main,
        Search,
        Swatch,
        FLY,
        SWA,
        CAR
    }
}
