using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Models.SBChairs;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace TelmeZo.DataContext
{
    /// <summary>
    /// The sofa, bed and chair product the screens show: loads it from the catalogue, keeps the
    /// option step being changed, and puts the product or a fabric swatch in the bag. Screens
    /// watch PropertyChanged for Content and SofaDataResponseFailed, and the session's
    /// BagUpdateInProgress for the end of a bag update.
    /// </summary>
    public class SBCDataContext : INotifyPropertyChanged
    {
        public static SBCDataContext Current { get; } = new SBCDataContext();

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly Lazy<ICatalogueService> _catalogueService = new Lazy<ICatalogueService>(() => Ioc.Default.GetRequiredService<ICatalogueService>());
        private readonly Lazy<IOrderService> _orderService = new Lazy<IOrderService>(() => Ioc.Default.GetRequiredService<IOrderService>());
        private readonly Lazy<IClientSession> _clientSession = new Lazy<IClientSession>(() => Ioc.Default.GetRequiredService<IClientSession>());
        private readonly Lazy<IAnalyticsService> _analyticsService = new Lazy<IAnalyticsService>(() => Ioc.Default.GetRequiredService<IAnalyticsService>());

        private SBCData _content;
        public SBCData Content
        {
            get => _content;
            private set => SetProperty(ref _content, value);
        }

        private bool _sofaDataResponseFailed;
        public bool SofaDataResponseFailed
        {
            get => _sofaDataResponseFailed;
            private set => SetProperty(ref _sofaDataResponseFailed, value);
        }

        /// <summary>
        /// Set while a tapped option loads, so the options list takes one tap at a time.
        /// </summary>
        public bool OptionIsLoading { get; set; }

        /// <summary>
        /// The option step being changed, by its place in Content.Options.
        /// </summary>
        public int SelectedOptionIndex { get; set; }

        public Options SelectedOptionData => Content?.Options?.ElementAtOrDefault(SelectedOptionIndex);

        /// <summary>
        /// The rows of the option step being changed: each section's title as a header row (an
        /// item with only a Title), then its items.
        /// </summary>
        public List<SBCItem> OptionSectionsFlattenedList =>
            SelectedOptionData?.OptionSections?
                .SelectMany(section => new[] { new SBCItem { Title = section.Title } }.Concat(section.Items ?? Enumerable.Empty<SBCItem>()))
                .ToList();

        /// <summary>
        /// Loads the product at url, with a sort or availability filter when given; without one,
        /// the sort and filter of the product shown are kept. A failed load leaves Content as it
        /// was and raises SofaDataResponseFailed; a request that throws still throws.
        /// </summary>
        public async Task UpdateContentWithURL(string url, string sortFilterUrl = null, string availabilityFilterUrl = null)
        {
            sortFilterUrl ??= Content?.SortFilterUrl;
            availabilityFilterUrl ??= Content?.AvailabilityFilterUrl;

            var apiUrl = url;
            foreach (var query in new[] { availabilityFilterUrl, sortFilterUrl }.Where(q => !string.IsNullOrEmpty(q)))
            {
                apiUrl += (apiUrl?.Contains('?') == true ? "&" : "?") + query.TrimStart('?', '&');
            }

            SofaDataResponse response;
            try
            {
                response = await _catalogueService.Value.GetSBCContent(apiUrl);
            }
            catch (Exception)
            {
                SofaDataResponseFailed = true;
                throw;
            }

            if (response?.SofaData == null)
            {
                SofaDataResponseFailed = true;
                return;
            }

            var content = response.SofaData;
            content.SortOptions = response.SortOptions;
            content.FilterOptions = response.FilterOptions;
            content.CurrentUrl = url;
            content.SortFilterUrl = sortFilterUrl;
            content.AvailabilityFilterUrl = availabilityFilterUrl;

            // Content is raised first: the options list acts on the first change it hears.
            Content = content;
            if (SofaDataResponseFailed)
            {
                SofaDataResponseFailed = false;
            }
        }

        /// <summary>
        /// Puts the configured product, with its linked item, in the bag.
        /// </summary>
        public Task AddToBag()
        {
            var selected = Content?.SelectedItem;
            if (selected == null)
            {
                return Task.CompletedTask;
            }

            var item = new BagItem
            {
                ItemNumber = selected.ItemNumber,
                OptionNumber = selected.OptionCode,
                ItemName = selected.Title ?? Content.StyleTitle,
                ItemCategory = "sofas",
                Price = selected.Price,
                Quantity = 1,
                LinkedItemNo = selected.LinkedItemNumber,
                LinkedOptionNo = selected.LinkedOptionCode,
                OriginUrl = Content.CurrentUrl
            };

            return AddItemToBagAsync(item);
        }

        /// <summary>
        /// Puts a swatch of the chosen fabric in the bag.
        /// </summary>
        public Task OrderSwatch()
        {
            var selected = Content?.SelectedItem;
            if (selected == null)
            {
                return Task.CompletedTask;
            }

            var item = new BagItem
            {
                ItemNumber = selected.SwatchItemNumber,
                OptionNumber = selected.SwatchOptionCode,
                ItemName = selected.SwatchDescription ?? selected.Fabric,
                Quantity = 1
            };

            return AddItemToBagAsync(item);
        }

        private async Task AddItemToBagAsync(BagItem item)
        {
            var session = _clientSession.Value.CurrentSession;
            if (session != null)
            {
                session.BagUpdateInProgress = true;
            }

            try
            {
                var bag = await _orderService.Value.AddItemsToBagAsync(new[] { item });
                if (bag != null && _clientSession.Value.CurrentSession != null)
                {
                    _clientSession.Value.CurrentSession.Bag = bag;
                }
            }
            finally
            {
                if (_clientSession.Value.CurrentSession != null)
                {
                    _clientSession.Value.CurrentSession.BagUpdateInProgress = false;
                }
            }
        }

        /// <summary>
        /// Reports the product page view with the current choice.
        /// </summary>
        public void TrackViewPDP()
        {
            var selected = Content?.SelectedItem;
            if (selected == null)
            {
                return;
            }

            var viewed = new BagItem
            {
                ItemNumber = selected.ItemNumber,
                OptionNumber = selected.OptionCode,
                ItemName = selected.Title ?? Content.StyleTitle,
                ItemCategory = "sofas",
                Price = selected.Price,
                Quantity = 1
            };
            _analyticsService.Value.SendEventToFirebase("view_item", "SBC", new List<BagItem> { viewed });
        }

        /// <summary>
        /// Reports the option the user chose on the option step being changed.
        /// </summary>
        public void TrackSelectedOption()
        {
            var map = new Dictionary<object, object>
            {
                { "sofa_option", SelectedOptionData?.DisplayTitle?.ToLower() ?? string.Empty },
                { "sofa_action", "select" }
            };
            _analyticsService.Value.SendEventToFirebase("PDP", map);
        }

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
