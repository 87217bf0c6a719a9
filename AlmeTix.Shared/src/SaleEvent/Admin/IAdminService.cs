/*
 * Declares the sale-event admin contract: initialisation and reset, session data for an account
 * number, status and expiry checks, and read-only state for the current event, slot and branding.
 * ProcessSessionInvalidity takes the same header and status-code pair as IApiRequestHandler's
 * requireHeadersAction callback.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SaleEvent.Admin
{
    public enum EventTypeCode
    {
        Vip,
        Sale
    }

    public interface IAdminService
    {
        Task InitAdminService();
        void ResetService();
        Task GetSaleEventSessionDataAsync(string accountNumber);
        Task CheckSaleEventStatusAsync();
        void ProcessSessionInvalidity(System.Net.Http.Headers.HttpResponseHeaders headers, HttpStatusCode httpStatusCode);
        void ClearEventLookupCache();
        Task CheckSaleEventSessionExpiryAsync();

        Event CurrentSaleEvent { get; }

        bool IsSaleEventActive { get; }

        bool HasAccountNumber { get; }

        SaleEventSlotStatus CurrentSaleEventSlotStatus { get; }

        string SaleEventBrandingName { get; }

        string SaleEventCodeName { get; }

        string SaleEventColor { get; }

        string SearchProvider { get; }

        string SaleEventSession { get; }

        /// <summary>
        /// This is the only property here with a setter.
        /// </summary>
        string SaleEventAbTestingIdentifier { get; set; }

        event EventHandler<EventEventArgs> EventsChanged;
    }
}
