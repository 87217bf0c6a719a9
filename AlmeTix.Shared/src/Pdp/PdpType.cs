/*
 * Lists product page layouts, with None as the default zero value.
 */
namespace AlmeTix.Shared.Pdp
{
    public enum PdpType
    {
        None,
        Lightbox,
        Classic,
        Enhanced
    }
}
