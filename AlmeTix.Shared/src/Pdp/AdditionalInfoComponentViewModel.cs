/*
 * Builds the expandable additional-info section of the product detail page. Whenever the shared
 * context's ActiveColor changes, SetupComponent asks a DescriptionGenerator for an HTML
 * description of the configured fields. The component is shown only if that description has
 * non-whitespace text, which is then HTML-decoded into InfoText, and the section collapses.
 * Expanding sends an analytics event and refreshes the accessibility label. NavigateCommand passes
 * tapped link strings to the web action service.
 */
using System.Windows.Input;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using System.Web;
using CommunityToolkit.Mvvm.Input;

namespace AlmeTix.Shared.Pdp
{
    public class AdditionalInfoComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IAnalyticsService _analyticsService;
        private readonly IPdpAccessibilityService _pdpAccessibilityService;
        private readonly IStringProvider _stringProvider;
        private readonly IAppValueProvider _valueProvider;
        private readonly IWebActionService _webActionService;
        private readonly DescriptionGenerator _descriptionGenerator;
        private string _infoText;
        private bool _isExpanded;
        private bool _isVisible;

        public string InfoText
        {
            get => _infoText;
            private set => SetProperty(ref _infoText, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The analytics check and the label notification below run on every set, even when
                // SetProperty finds the value unchanged, so assigning true again sends another
                // event.
                SetProperty(ref _isExpanded, value);
                SendExpandedEventToFirebase();
                OnPropertyChanged(nameof(IsExpandedAccessibilityLabel));
            }
        }

        /// <summary>
        /// This is derived from IsExpanded, so the IsExpanded setter raises its change notification
        /// by hand.
        /// </summary>
        public string IsExpandedAccessibilityLabel => 
            _pdpAccessibilityService.GetExpandableViewAccessibilityLabel(_stringProvider.PdpAdditionalInfoTitleText, IsExpanded);

        public string Title => _stringProvider.PdpAdditionalInfoTitleText;

        /// <summary>
        /// This has no setter, so SetupComponent raises its change by passing nameof(IsVisible) to
        /// SetProperty.
        /// </summary>
        public override bool IsVisible => _isVisible;

        public ICommand NavigateCommand { get; }

        public AdditionalInfoComponentViewModel(
            IPdpContext context,
            ILoggingProvider loggingProvider,
            IAnalyticsService analyticsService,
            IClientSession clientSession,
            IPdpAccessibilityService pdpAccessibilityService,
            IStringProvider stringProvider,
            ITPCatalogueProvider catalogueService,
            ITranslationProvider translationProvider,
            IAppValueProvider valueProvider,
            IWebActionService webActionService) :
            base(context, loggingProvider)
        {
            _analyticsService = analyticsService;
            _pdpAccessibilityService = pdpAccessibilityService;
            _stringProvider = stringProvider;
            _valueProvider = valueProvider;
            _webActionService = webActionService;

            _descriptionGenerator = new DescriptionGenerator(translationProvider, clientSession, catalogueService);
            
            NavigateCommand = new RelayCommand<object>(Navigate);
        }

        protected override void OnContextPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ActiveColor changes rebuild the content; all other context property changes are
            // ignored.
            if (e.PropertyName == nameof(IPdpContext.ActiveColor))
            {
                SetupComponent();
            }
        }

        private void SetupComponent()
        {
            var description = _descriptionGenerator.Generate(Context, showHtml: true, _valueProvider.PdpAdditionalInfoFields);

            SetProperty(ref _isVisible, !string.IsNullOrWhiteSpace(description), nameof(IsVisible));
            // When the description is blank, InfoText keeps its previous text and only the
            // visibility hides it.
            if (IsVisible)
                InfoText = HttpUtility.HtmlDecode(description);

            // Collapses on each color change; this sends no analytics because the event fires only
            // when expanded.
            IsExpanded = false;
        }

        private void SendExpandedEventToFirebase()
        {
            if (IsExpanded)
                _analyticsService.SendEventToFirebase("PDP", "pdp_button", Title);
        }

        private void Navigate(object parameter)
        {
            // Parameters that are not strings are ignored.
            if (parameter is string linkClicked)
                _webActionService.HandleUrl(linkClicked, null);
        }
    }
}
