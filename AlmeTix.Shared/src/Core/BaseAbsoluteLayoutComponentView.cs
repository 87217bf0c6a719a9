using Xamarin.Forms;

namespace AlmeTix.Shared.Core
{
    /// <summary>
    /// A component view placed over the page rather than in its stack: it sets its own
    /// AbsoluteLayout bounds, which the host's overlay (an AbsoluteLayout) applies.
    /// </summary>
    public class BaseAbsoluteLayoutComponentView : ContentView
    {
    }
}
