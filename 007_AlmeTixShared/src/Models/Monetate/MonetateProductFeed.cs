namespace AlmeTix.Shared.Models.Monetate
{
    public class MonetateProductFeed
    {
    }
}
