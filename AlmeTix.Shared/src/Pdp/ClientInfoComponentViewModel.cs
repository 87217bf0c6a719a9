using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The client's own information block of the product page: the app's default client info
    /// content, rendered as HTML in the configured font size and text transform.
    /// </summary>
    public class ClientInfoComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IAppValueProvider _valueProvider;

        public ClientInfoComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IAppValueProvider valueProvider)
            : base(context, loggingProvider)
        {
            _valueProvider = valueProvider;
        }

        public override bool IsVisible => !string.IsNullOrEmpty(_valueProvider.ClientInfoContentDefault);

        public string HtmlContent =>
            $"<div style=\"font-size:{_valueProvider.PdpClientInfoHtmlFontSize}px;text-transform:{_valueProvider.PdpClientInfoHtmlTextTransform}\">{_valueProvider.ClientInfoContentDefault}</div>";
    }
}
