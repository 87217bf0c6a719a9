/*
 * A ContentView with no members beyond an empty constructor.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class HelpBubbleContainerView : ContentView
    {
        public HelpBubbleContainerView()
        {
        }
    }
}
