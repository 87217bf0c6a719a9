using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The lead style's fits (its sub-styles), to choose one. Shown, as on the native product page,
    /// only when there is more than one sub-style and the first has a fit.
    /// </summary>
    public class FitComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IPdpAccessibilityService _accessibilityService;
        private readonly ITranslationProvider _translationProvider;
        private IReadOnlyList<ItemViewModel<SubStyle>> _fits = new List<ItemViewModel<SubStyle>>();

        public FitComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IPdpAccessibilityService accessibilityService,
            ITranslationProvider translationProvider)
            : base(context, loggingProvider)
        {
            _accessibilityService = accessibilityService;
            _translationProvider = translationProvider;
            SelectFitCommand = new RelayCommand<ItemViewModel<SubStyle>>(fit => Context.SelectSubStyleAsync(fit?.Item).FireAndForget());
            UpdateFits();
        }

        public string Title => string.IsNullOrEmpty(Context.LeadStyle?.FitLabel) ? _translationProvider.Translate("Fit") : Context.LeadStyle.FitLabel;

        public IReadOnlyList<ItemViewModel<SubStyle>> Fits
        {
            get => _fits;
            private set => SetProperty(ref _fits, value);
        }

        public override bool IsVisible => Fits.Count > 1 && !string.IsNullOrEmpty(Fits[0].Item.Fit);

        public ICommand SelectFitCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.LeadStyle) || e.PropertyName == nameof(IPdpContext.ActiveSubStyle))
            {
                UpdateFits();
            }
        }

        private void UpdateFits()
        {
            var fits = (Context.LeadStyle?.SubStyle ?? new List<SubStyle>())
                .Select(subStyle => new ItemViewModel<SubStyle>(subStyle, subStyle == Context.ActiveSubStyle))
                .ToList();
            fits.ForEach(_accessibilityService.UpdateFitAccessibilityLabel);
            Fits = fits;
            OnPropertyChanged(nameof(Title));
            OnPropertyChanged(nameof(IsVisible));
        }
    }
}
