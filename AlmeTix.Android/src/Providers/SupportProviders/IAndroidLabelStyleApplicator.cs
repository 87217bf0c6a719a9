using Android.Widget;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Providers.SupportProviders
{
    /// <summary>
    /// Applies a LabelControlStyle to a native text view.
    /// </summary>
    public interface IAndroidLabelStyleApplicator : IControlStyleApplicator<TextView, LabelControlStyle>
    {
        /// <summary>
        /// Sets the text of the view and styles it with the style of the given id.
        /// </summary>
        void SetText(TextView textView, string styleId, string text);
    }
}
