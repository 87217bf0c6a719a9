using System.ComponentModel;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The e-voucher's description: its lead style's description and terms, as HTML, written
    /// again whenever the style changes.
    /// </summary>
    public class EvoucherDescriptionComponentViewModel : BasePdpComponentViewModel
    {
        private static readonly DescriptionField[] Fields = { DescriptionField.ToneOfVoice, DescriptionField.TermsAndConditions };
        private readonly DescriptionGenerator _descriptionGenerator;

        public EvoucherDescriptionComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITranslationProvider translationProvider,
            IClientSession clientSession, ITPCatalogueProvider catalogueProvider)
            : base(context, loggingProvider)
        {
            _descriptionGenerator = new DescriptionGenerator(translationProvider, clientSession, catalogueProvider);
        }

        public override bool IsVisible => Context?.IsEvoucher ?? false;

        public string Description => _descriptionGenerator.Generate(Context, showHtml: true, Fields);

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.LeadStyle))
            {
                OnPropertyChanged(nameof(Description));
            }
        }
    }
}
