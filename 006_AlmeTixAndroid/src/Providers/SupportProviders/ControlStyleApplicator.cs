using System;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Providers.SupportProviders
{
    /// <summary>
    /// Base of the native style applicators: a style id is looked up in the style provider and the
    /// style found is applied by the subclass; an id with no style of this kind changes nothing.
    /// </summary>
    public abstract class ControlStyleApplicator<TControl, TStyle> : IControlStyleApplicator<TControl, TStyle>
        where TControl : class
        where TStyle : ControlStyle
    {
        protected IControlStyleProvider ControlStyleProvider { get; }

        protected ControlStyleApplicator(IControlStyleProvider controlStyleProvider)
        {
            ControlStyleProvider = controlStyleProvider ?? throw new ArgumentNullException(nameof(controlStyleProvider));
        }

        public void ApplyStyle(TControl control, string styleId)
        {
            if (ControlStyleProvider.TryGetStyle(styleId, out TStyle style))
            {
                ApplyStyle(control, style);
            }
        }

        public abstract void ApplyStyle(TControl control, TStyle style);
    }
}
