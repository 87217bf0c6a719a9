/*
 * Reports a product list scroll: vertical change, current offset, total content height and last
 * visible item index.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages;

public class ProductListScrolledMessage : ITinyMessage
{
    public object Sender { get; private set; }
    
    public double VerticalDelta { get; set; }
    
    public double VerticalOffset { get; set; }

    public double ContentHeight { get; set; }

    public int LastVisibleItemIndex { get; set; }
}
