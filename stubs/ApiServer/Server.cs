// Stands in for the shop's HTTP API: builds the web application, maps each area's paths and
// prints every request that no path answers (404), so a gap shows when a job runs.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public static class Server
    {
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            // The app's models are read by Newtonsoft with their own (Pascal case) names.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            app.Use(async (context, next) =>
            {
                await next();
                if (context.Response.StatusCode == StatusCodes.Status404NotFound)
                    Console.Error.WriteLine($"[api] 404 {context.Request.Method} {context.Request.Path}{context.Request.QueryString}");
            });
            // The shop's API address ends in /api (the countries' BaseUrl); the paths answer with it or without.
            app.UsePathBase("/api");
            app.UseRouting();
            // The catalogue API: every path under /catalogue/v3/{country}/{language}/; a country
            // the shop does not serve answers 404.
            var catalogue = app.MapGroup("/catalogue/v3/{country}/{language}");
            catalogue.AddEndpointFilter(async (context, next) =>
                Config.Country(context.HttpContext.Request.RouteValues["country"] as string) == null ? Results.NotFound() : await next(context));
            Config.Map(app, catalogue);
            Session.Map(app);
            Navigation.Map(catalogue);
            Cms.Map(app, catalogue);
            Reviews.Map(catalogue);
            Catalogue.Map(catalogue);
            Search.Map(app, catalogue);
            SaleClearance.Map(catalogue);
            Images.Map(app);
            Syte.Map(app);
            // Commerce: bag, favourites, stores, help, store credit, gift cards, sale event, configurator.
            app.MapShoppers();
            app.MapBag();
            app.MapFavourites();
            app.MapStores();
            app.MapHelp();
            app.MapHelpCentre();
            app.MapCollectInStore();
            app.MapStoreCredit();
            app.MapSignIn();
            app.MapSaleEvent();
            app.MapConfigurator();
            app.MapCheckout();
            app.MapOrderTracking();
            return app;
        }

        /// <summary>The address the request came to, e.g. http://127.0.0.1:5080/api, for the absolute links the answers carry.</summary>
        public static string Root(HttpContext context) => $"{context.Request.Scheme}://{context.Request.Host}{context.Request.PathBase}";

        /// <summary>A web page of the shop's site (sign-in, checkout, order tracking, help centre) with its title and body.</summary>
        public static IResult Page(string title, string body) =>
            Results.Content($"<html><head><title>{System.Net.WebUtility.HtmlEncode(title)}</title></head><body>{body}</body></html>", "text/html");

        /// <summary>Starts the server on a free port of 127.0.0.1 and gives its base address.</summary>
        public static async Task<(WebApplication App, string Url)> StartLocalAsync()
        {
            var app = Create(new[] { "--urls", "http://127.0.0.1:0" });
            await app.StartAsync();
            string url = null;
            foreach (var u in app.Urls) url = u;
            return (app, url);
        }
    }
}
