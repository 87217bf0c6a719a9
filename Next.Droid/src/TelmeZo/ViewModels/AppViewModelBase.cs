/*
 * Static helpers build a product link and hand it to Android's share sheet, while the instance
 * overrides keep the base initialization and supply a no-op recycle step. ShareProduct normalizes
 * the item number and composes the link from the configured web root, falling back to
 * UrlHelper.WebUrlRoot. It calls ShareUrl only when a link was produced.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;

namespace TelmeZo.ViewModels
{
    /// <summary>
    /// Common base class for ViewModels used by the client.
    /// </summary>
    public abstract class AppViewModelBase : BaseViewModel
    {
        /// <summary>
        /// Hyphens are stripped first, e.g. "12-345-6" becomes "123456". With a blank Url and a
        /// pageRef, the link is root + "/" + pageRef lowercased + "#" + item, so "Sale" gives
        /// "/sale#123456". Otherwise a non-blank item gives root + Url + "#" + item; with neither,
        /// nothing is shared.
        /// </summary>
        public static void ShareProduct(string Url, string itemName, string itemNumber, string pageRef = null)
        {
            if (itemNumber != null)
            {
                while (itemNumber.Contains("-"))
                    itemNumber = itemNumber.Replace("-", "");
            }

            string link = null;

            if (string.IsNullOrWhiteSpace(Url) && !string.IsNullOrEmpty(pageRef))
            {
                link = (Models.ClientSession.Current?.AppConfig?.WebRootUrl ?? UrlHelper.WebUrlRoot) + "/" + pageRef.ToLower() + "#" + itemNumber;
            }
            else if (!string.IsNullOrWhiteSpace(itemNumber))
            {
                link = (Models.ClientSession.Current?.AppConfig?.WebRootUrl ?? UrlHelper.WebUrlRoot) + Url + (!string.IsNullOrEmpty(itemNumber) ? "#" + itemNumber : "");
            }

            if (!string.IsNullOrWhiteSpace(link))
            {
                ShareUrl(itemName, link);
            }
        }

        /// <summary>
        /// Prefixes the localized share text to the URL and sends it as both plain and HTML text
        /// along with the subject. It then opens a "Share via" chooser from
        /// Platform.CurrentActivity, so an activity must be current.
        /// </summary>
        public static void ShareUrl(string subject, string url)
        {
            var stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
            string shareText = stringProvider.ShareText;

            var intent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Android.Content.Intent.ExtraSubject, subject);
            intent.PutExtra(Android.Content.Intent.ExtraText, $"{shareText}{url}");
            intent.PutExtra(Android.Content.Intent.ExtraHtmlText, $"{shareText}{url}");
            var targetIntent = Android.Content.Intent.CreateChooser(intent, "Share via");
            Platform.CurrentActivity.StartActivity(targetIntent);
        }

        /// <summary>
        /// Initialize this view model.
        /// </summary>
        public override async Task InitAsync()
        {
            await base.InitAsync();
        }

        /// <summary>
        /// Prepares the for recycle.
        /// </summary>
        /// <returns>The for recycle.</returns>
        public override Task PrepareForRecycle()
        {
            return Task.Run(() =>
            {

            });
        }
    }
}
