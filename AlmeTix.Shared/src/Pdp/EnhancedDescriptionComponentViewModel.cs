using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's description: the style's description (HTML), followed by its
    /// composition where the app shows it, collapsed until the shopper reads more. Links in it
    /// are handled by the app.
    /// </summary>
    public class EnhancedDescriptionComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IAppValueProvider _valueProvider;
        private readonly IWebActionService _webActionService;
        private string _descriptionText;
        private bool _isExpanded;

        public EnhancedDescriptionComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IAppValueProvider valueProvider,
            ITranslationProvider translationProvider, IWebActionService webActionService)
            : base(context, loggingProvider)
        {
            _valueProvider = valueProvider;
            _webActionService = webActionService;
            TitleText = translationProvider.Translate("Product Details");
            ExpandCommand = new RelayCommand(() => IsExpanded = true);
            CollapseCommand = new RelayCommand(() => IsExpanded = false);
            NavigateCommand = new RelayCommand<string>(url => _webActionService.HandleUrl(url));
            UpdateDescription();
        }

        public string TitleText { get; }

        public string DescriptionText
        {
            get => _descriptionText;
            private set => SetProperty(ref _descriptionText, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        public override bool IsVisible => !string.IsNullOrWhiteSpace(DescriptionText);

        public ICommand ExpandCommand { get; }

        public ICommand CollapseCommand { get; }

        public ICommand NavigateCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveColor) || e.PropertyName == nameof(IPdpContext.LeadStyle))
            {
                UpdateDescription();
            }
        }

        private void UpdateDescription()
        {
            var style = Context?.LeadStyle;
            var parts = new List<string>();
            if (!string.IsNullOrWhiteSpace(style?.Description))
            {
                parts.Add(style.Description);
            }

            if (_valueProvider.PdpHasEnhancedDescriptionComposition && !string.IsNullOrWhiteSpace(style?.Composition))
            {
                parts.Add(style.Composition);
            }

            DescriptionText = string.Join("<br/><br/>", parts);
            // A new description starts collapsed.
            IsExpanded = false;
            OnPropertyChanged(nameof(IsVisible));
        }
    }
}
