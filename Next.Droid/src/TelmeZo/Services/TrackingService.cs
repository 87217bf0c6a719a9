/*
 * Sends tracking and favourites requests for the current client session. Saved-item calls build
 * their path from the cookies' RPId. Cookie, rebuild-flag and notification calls use the session's
 * visitor and session ids. The shopping-list calls use only the visitor id, and they return null
 * without a request while the offline-only favourites feature is active. The injected request
 * handler goes to the base class, and ResetService, run from the constructor, initialises it with
 * the tracking address built from the country and language codes.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Models.ShoppingLists;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services;

public class TrackingService : BaseService, ITrackingService
{
    private const string ApiVersion = "v2";
    private readonly IClientSession _clientSession;
    /// <summary>
    /// The feature service is resolved from the container on first use, not at construction, so
    /// building this service does not require it to be ready yet.
    /// </summary>
    private readonly Lazy<IFeatureService> _featureService = new(() => Ioc.Default.GetRequiredService<IFeatureService>());

    public TrackingService(IApiRequestHandler apiRequestHandler, IClientSession clientSession) : base(apiRequestHandler)
    {
        _clientSession = clientSession;
        ResetService();
    }

    public void ResetService()
    {
        InitBaseApiUrl();
        InitializeApiRequestHandler($"{BaseApiUrl}/tracking/{ApiVersion}/{CountryCode}/{LanguageCode}/", "<tracking-api-key>");
    }


    public Task<List<AppSavedItem>> GetSavedItems()
    {
        // If the session, its cookies or RPId is null, the id part is empty and the path becomes
        // just "/getSavedItems"; the entry methods below build their paths the same way.
        return apiRequestHandler.GetAsync<List<AppSavedItem>>(_clientSession?.AppCookies?.RPId + "/getSavedItems");
    }

    public Task<ApplicationCookies> GetApplicationsCookies()
    {
        // updateUI is true unless NPUI is exactly true. With NPUI null or false, or with no
        // cookies yet, the query ends in updateUI=True; with NPUI true it ends in updateUI=False.
        return apiRequestHandler.GetAsync<ApplicationCookies>($"{_clientSession.CurrentSession.VisitorId}/{_clientSession.CurrentSession.SessionId}/getApplicationCookies?updateUI={_clientSession?.AppCookies?.NPUI != true}");
    }

    public Task<string> ResetRebuildFlag()
    {
        return apiRequestHandler.PutAsync<string>(_clientSession.CurrentSession.VisitorId + "/" + _clientSession.CurrentSession.SessionId + "/resetRebuildFlag");
    }


    public Task<string> RemoveItemEntry(int[] items)
    {
        return apiRequestHandler.PutAsync<string, int[]>(_clientSession?.AppCookies?.RPId + "/removeItemEntry", items);
    }

    public Task<string> UpsertItemEntry(AppSavedItem item)
    {
        return apiRequestHandler.PostAsync<string, AppSavedItem>(_clientSession?.AppCookies?.RPId + "/upsertItemEntry", item);
    }

    public Task<string> AddNotification(AddNotificationRequest req)
    {
        return apiRequestHandler.PostAsync<string, AddNotificationRequest>(_clientSession.CurrentSession.VisitorId + "/" + _clientSession.CurrentSession.SessionId + "/addNotification", req);
    }

    public Task<string> GetNotificationDetails()
    {
        return apiRequestHandler.GetAsync<string>(_clientSession.CurrentSession.VisitorId + "/" + _clientSession.CurrentSession.SessionId + "/notificationdetails", null, null, true);
    }

    public Task<ShoppingListResult> GetShoppingListItemsByVisitorId(ShoppingListType favouriteShoppingListType)
    {
        // When the offline-only favourites feature is on, this returns an already completed task
        // holding null and sends nothing, so callers must handle a null result. The three list
        // methods below follow the same guard.
        if (_featureService.Value.IsOnlyOfflineFavouritesFeatureActive())
            return Task.FromResult<ShoppingListResult>(null);
        // The list type enum is sent as its integer value. For example, a type with value 2 and
        // visitor id "v1" gives "customer/lists/v1?listType=2".
        var url = $"customer/lists/{_clientSession?.CurrentSession?.VisitorId}?listType={(int)favouriteShoppingListType}";
        return apiRequestHandler.GetAsync<ShoppingListResult>(url, null, null, true);
    }

    public Task<ShoppingListResponse> AddShoppingListItem(ShoppingListType favouriteShoppingListType, int listId, FavouriteItem req)
    {
        if (_featureService.Value.IsOnlyOfflineFavouritesFeatureActive())
            return Task.FromResult<ShoppingListResponse>(null);
        // The path carries type, list id and visitor id in that order. For example, type 2 and
        // list 5 give "customer/lists/2/5/itemMin/{visitorId}", and the item travels in the POST
        // body.
        var url = $"customer/lists/{(int)favouriteShoppingListType}/{listId}/itemMin/{_clientSession?.CurrentSession?.VisitorId}";
        return apiRequestHandler.PostAsync<ShoppingListResponse, FavouriteItem>(url, req);
    }

    public Task<ShoppingListResponse> RemoveShoppingListItem(ShoppingListType favouriteShoppingListType, int listId, string itemNumber, string optionCode)
    {
        if (_featureService.Value.IsOnlyOfflineFavouritesFeatureActive())
            return Task.FromResult<ShoppingListResponse>(null);
        // Unlike the add call, the item is identified by its number and option code appended to
        // the path, and the request is sent as a DELETE.
        var url = $"customer/lists/{(int)favouriteShoppingListType}/{listId}/itemMin/{_clientSession?.CurrentSession?.VisitorId}/{itemNumber}/{optionCode}";
        return apiRequestHandler.DeleteAsync<ShoppingListResponse>(url);
    }

    public Task<List<ShoppingListMetaData>> GetAllListsMetaData()
    {
        if (_featureService.Value.IsOnlyOfflineFavouritesFeatureActive())
            return Task.FromResult<List<ShoppingListMetaData>>(null);
        var url = $"customer/lists/metadata/lists/{_clientSession?.CurrentSession?.VisitorId}";
        return apiRequestHandler.GetAsync<List<ShoppingListMetaData>>(url, null, null, true);
    }

    public Task<ShoppingListResult> PurgeShoppingList(ShoppingListType favouriteShoppingListType, int listId)
    {
        if (_featureService.Value.IsOnlyOfflineFavouritesFeatureActive())
            return Task.FromResult<ShoppingListResult>(null);
        // The whole list given by type and list id is purged with a DELETE.
        var url = $"customer/lists/{(int)favouriteShoppingListType}/{listId}/purge/{_clientSession?.CurrentSession?.VisitorId}";
        return apiRequestHandler.DeleteAsync<ShoppingListResult>(url);
    }
}
