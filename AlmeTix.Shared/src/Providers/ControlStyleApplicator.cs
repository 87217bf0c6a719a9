using AlmeTix.Shared.Models.Styles;

namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// Base of the platform applicators: a style id is looked up in the control style provider and
    /// the style found is applied.
    /// </summary>
    public abstract class ControlStyleApplicator<TControl, TStyle> : IControlStyleApplicator<TControl, TStyle>
        where TControl : class
        where TStyle : ControlStyle
    {
        protected ControlStyleApplicator(IControlStyleProvider controlStyleProvider)
        {
            ControlStyleProvider = controlStyleProvider;
        }

        protected IControlStyleProvider ControlStyleProvider { get; }

        /// <summary>
        /// A style id the brand's provider has no style for leaves the control as it is.
        /// </summary>
        public virtual void ApplyStyle(TControl control, string styleId)
        {
            if (ControlStyleProvider.TryGetStyle<TStyle>(styleId, out var style))
            {
                ApplyStyle(control, style);
            }
        }

        public abstract void ApplyStyle(TControl control, TStyle style);
    }
}
