/*
 * Applies a ControlStyle subtype to a control, either by looking up a style identifier or from a
 * style object passed in.
 */
using AlmeTix.Shared.Models.Styles;

namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// TControl is contravariant, so an applicator written for a base control type can be used
    /// where one for a derived control type is expected.
    /// </summary>
    public interface IControlStyleApplicator<in TControl, TStyle>
      where TControl : class
      where TStyle : ControlStyle
    {
        void ApplyStyle(TControl control, string styleId);

        void ApplyStyle(TControl control, TStyle style);
    }
}
