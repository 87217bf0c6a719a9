using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The active colour's earlier prices, newest first, in a box over the page; the product
    /// information's price history link opens it and its Close link closes it.
    /// </summary>
    public class PriceHistoryComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IClientSession _clientSession;
        private bool _isVisible;

        public PriceHistoryComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IClientSession clientSession)
            : base(context, loggingProvider)
        {
            _clientSession = clientSession;
            ShowPriceHistoryCommand = new RelayCommand(() => SetVisible(true));
            ClosePriceHistoryCommand = new RelayCommand(() => SetVisible(false));
        }

        public override bool IsAbsolutePositioned => true;

        public override bool IsVisible => _isVisible;

        public IReadOnlyList<PriceHistoryItemViewModel> PriceHistoryList =>
            (Context?.ActiveColor?.PriceHistory ?? Enumerable.Empty<Models.PriceHistory>())
                .OrderByDescending(item => item.DateTime)
                .Select(item => new PriceHistoryItemViewModel(item.Date, _clientSession.ContentConfig.Currency.FormattedPrice(item.Price)))
                .ToList();

        public ICommand ShowPriceHistoryCommand { get; }

        public ICommand ClosePriceHistoryCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveColor))
            {
                OnPropertyChanged(nameof(PriceHistoryList));
                SetVisible(false);
            }
        }

        private void SetVisible(bool isVisible)
        {
            _isVisible = isVisible;
            OnPropertyChanged(nameof(IsVisible));
        }
    }

    public class PriceHistoryItemViewModel
    {
        public PriceHistoryItemViewModel(string date, string price)
        {
            Date = date;
            Price = price;
        }

        public string Date { get; }

        public string Price { get; }
    }
}
