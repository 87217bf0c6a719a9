using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's title block: the brand (a link to the brand's products), the title, the
    /// item number and the price of the active colour (or of the chosen size), with the was price
    /// when it is reduced. Follows the page's colour and size.
    /// </summary>
    public class ProductInfoComponentViewModel : BasePdpComponentViewModel
    {
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IClientSession _clientSession;

        public ProductInfoComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub,
            IAppValueProvider valueProvider, IClientSession clientSession)
            : base(context, loggingProvider)
        {
            _messengerHub = messengerHub;
            ValueProvider = valueProvider;
            _clientSession = clientSession;
            TitleLinkClickedCommand = new RelayCommand(OpenBrand);
            PriceHistory = new PriceHistoryComponentViewModel(context, loggingProvider, clientSession);
        }

        /// <summary>
        /// The price history box, shown over the page from the price history link.
        /// </summary>
        public PriceHistoryComponentViewModel PriceHistory { get; }

        public override IEnumerable<IComponentViewModel> AbsoluteComponentViewModels => new[] { PriceHistory };

        protected IAppValueProvider ValueProvider { get; }

        protected CustomColor ActiveColor => Context?.ActiveColor;

        public string TitleLinkText => ActiveColor?.Brand;

        public string TitleLine1 => Context?.ItemName;

        public string ItemNumber => Context?.FormattedItemNumber;

        public string Price => Context?.ActiveOption?.FormattedPrice ?? ActiveColor?.FormattedCost;

        public string DiscountedPrice => Price;

        public string WasPrice => ActiveColor?.WasPrice;

        public bool IsDiscountedItem => ActiveColor?.IsDiscounted == true;

        public bool ShowWasPrice => IsDiscountedItem && !string.IsNullOrEmpty(WasPrice);

        /// <summary>
        /// A reduction shown as an offer: where the app supports branded markdowns, in the UK only.
        /// </summary>
        public bool IsBrandedMarkdownItem =>
            IsDiscountedItem
            && ValueProvider.IsBrandedMarkdownSupported
            && string.Equals(_clientSession.Country?.CountryCode, "GB", StringComparison.OrdinalIgnoreCase);

        public bool ShowPriceHistoryLink => ActiveColor?.PriceHistory?.Any() == true;

        public ICommand TitleLinkClickedCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.ActiveColor) || e.PropertyName == nameof(IPdpContext.ActiveOption))
            {
                // Every value here is read from the colour or size, so all of them are refreshed.
                OnPropertyChanged(string.Empty);
            }
        }

        private void OpenBrand()
        {
            if (!string.IsNullOrEmpty(TitleLinkText))
            {
                _messengerHub.PublishAsync(new CategorySelectedMessage(TitleLinkText, SearchType.Keyword));
            }
        }
    }
}
