using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A page of a product's reviews.
    /// </summary>
    public class ReviewResponse
    {
        public int TotalResults { get; set; }
        public List<Review> Results { get; set; } = new List<Review>();
    }

    public class Review
    {
        public string Title { get; set; }
        public string ReviewText { get; set; }
        public string UserNickname { get; set; }
        public string UserLocation { get; set; }
        public int Rating { get; set; }
    }
}
