using Android.Widget;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Providers.SupportProviders
{
    /// <summary>
    /// Applies a ButtonControlStyle to a text view that acts as a button.
    /// </summary>
    public interface IAndroidLabelButtonStyleApplicator : IControlStyleApplicator<TextView, ButtonControlStyle>
    {
    }
}
