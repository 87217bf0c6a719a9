/*
 * Takes the layout direction from the session's selected language, or keeps the given direction
 * when no language is set, and tests whether an element's effective direction is right-to-left.
 */
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Shared.Extensions
{
    public static class FlowDirectionExtensions
    {
        public static FlowDirection DetermineFlowDirection(this FlowDirection flowDirection, IClientSession clientSession) => clientSession.Country?.SelectedLanguage is { } selectedLanguage
            ? (selectedLanguage.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight)
            : flowDirection;

        public static bool IsRtl(this VisualElement visualElement)
            => (((IVisualElementController)visualElement).EffectiveFlowDirection & EffectiveFlowDirection.RightToLeft) != 0;
    }
}
