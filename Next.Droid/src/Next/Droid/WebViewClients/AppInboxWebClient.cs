/*
 * Intercepts WebView navigation to links containing app.link, resolves each one through the Branch
 * API with the supplied key on a background task, and publishes the resolved canonical URL as a
 * DeepLinkMessage. Other links load in the WebView as usual.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Webkit;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Next.Droid.Fragments.AppInbox;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure.Network;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;

namespace Next.Droid.WebViewClients
{
	public class AppInboxWebClient : WebViewClient
	{
		private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
		private readonly IHttpClientFactory _httpClientFactory = Ioc.Default.GetRequiredService<IHttpClientFactory>();
		private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();

		private string _branchKey;

		public AppInboxWebClient(string branchKey)
		{
			_branchKey = branchKey;
		}

		[Obsolete]
		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			if (url?.Contains("app.link") == true)
			{
				// Fire-and-forget: the override returns true at once so the WebView does not load
				// the link, and the resolved link is published later.
				_ = Task.Run(async () =>
				{
					var deepLink = await DecodeBranchDeepLinkAsync(url);
					if (deepLink != null)
					{
						// Null, when the reply has no CanonicalUrl, and the empty string returned
						// after an error are both skipped.
						if (!string.IsNullOrWhiteSpace(deepLink))
						{
							_ = _messengerHub.PublishAsync(new DeepLinkMessage(deepLink, NavigationUrlType.Unknown));
						}
					}
				});

				return true;
			}
			return false;
		}

		private async Task<string> DecodeBranchDeepLinkAsync(string deepLink)
		{
			try
			{
				string branchUrl = $"https://api2.branch.io/v1/url?url={deepLink}&branch_key={_branchKey}";
				using var response = await _httpClientFactory.CreateHttpClient().SendAsync(new HttpRequestMessage(HttpMethod.Get, branchUrl));
				var json = await response.Content.ReadAsStringAsync();
				// A missing Data or CanonicalUrl in the deserialized reply yields null.
				AppInboxFragment.BranchResponse branchResponse = JsonConvert.DeserializeObject<AppInboxFragment.BranchResponse>(json);
				return branchResponse?.Data?.CanonicalUrl;
			}
			catch (Exception e)
			{
				// Any request, read or parse failure is logged and turned into an empty string
				// instead of being thrown.
				_loggingProvider.TrackError(GetType().Name, e.Message, e, nameof(DecodeBranchDeepLinkAsync));
			}

			return string.Empty;
		}
	}
}
