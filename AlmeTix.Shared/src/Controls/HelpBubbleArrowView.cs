/*
 * A View with no members of its own beyond an empty constructor.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class HelpBubbleArrowView : View
    {
        public HelpBubbleArrowView()
        {
        }
    }
}
