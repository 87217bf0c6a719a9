namespace AlmeTix.Shared.Infrastructure
{
    /// <summary>
    /// A product as Exponea tracking events describe it.
    /// </summary>
    public class ExponeaProduct
    {
        public string ProductDescription { get; set; }
        public string ProductDepartment { get; set; }
        public int ProductQuantity { get; set; }
    }
}
