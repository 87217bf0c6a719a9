namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A coordinating item ("co-ord") offered with a product on the product page.
    /// </summary>
    public class Coord
    {
    }
}
