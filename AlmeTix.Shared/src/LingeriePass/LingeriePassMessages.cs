using System.Collections.Generic;
using TinyMessenger;

namespace AlmeTix.Shared.LingeriePass
{
    /// <summary>
    /// Opens the lingerie pass recommendations for the given sizes and styles; with none set the
    /// page reads the stored ones.
    /// </summary>
    public class LingeriePassRecommendationMessage : ITinyMessage
    {
        public object Sender { get; }

        public string BandSize { get; set; }

        public string CupSize { get; set; }

        public string Lifestyles { get; set; }

        public List<LingeriePassLifestyle> LingeriePassLifestyles { get; set; }

        public bool IsResultPageInBackStack { get; set; }
    }

    /// <summary>
    /// Opens the lingerie pass options page, where the shopper enters sizes and styles.
    /// </summary>
    public class LingeriePassDetailsMessage : ITinyMessage
    {
        public object Sender { get; }

        public bool IsResultPageInBackStack { get; set; }
    }
}
