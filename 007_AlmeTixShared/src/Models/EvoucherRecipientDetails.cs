namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// Who an e-voucher goes to.
    /// </summary>
    public class EvoucherRecipientDetails
    {
    }
}
