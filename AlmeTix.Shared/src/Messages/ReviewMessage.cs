/*
 * Carries a review response together with the product id and description it belongs to. Sender has
 * a public setter, so a publisher may assign it.
 */
using TinyMessenger;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages;

public class ReviewMessage : ITinyMessage
{
    public ReviewMessage(ReviewResponse reviewResponse, string productId, string productDescription)
    {
        ReviewResponse = reviewResponse;
        ProductId = productId;
        ProductDescription = productDescription;
    }
    
    public ReviewResponse ReviewResponse { get; }
    public string ProductId { get; set; }
    public string ProductDescription { get; set; }
    public object Sender { get; set; }
}
