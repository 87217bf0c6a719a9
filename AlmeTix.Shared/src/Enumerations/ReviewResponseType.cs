/*
 * Row kinds: header, customer review, client reply; Header is default.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ReviewResponseType
    {
        Header,
        CustomerReview,
        ClientReply,
    }
}
