namespace TelmeZo.Services.Interfaces
{
    /// <summary>
    /// What an option row shows of an item or swatch.
    /// </summary>
    public interface ISBCBaseItem
    {
        string Title { get; set; }
        bool Selected { get; set; }
        string ImageFileName { get; set; }
        string DeliveryDesc { get; set; }
    }
}
