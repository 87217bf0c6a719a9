namespace AlmeTix.Shared.Models
{
    public class EvoucherRecipientDetails
    {
    }
}
