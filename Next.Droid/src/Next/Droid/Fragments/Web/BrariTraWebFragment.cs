/*
 * Extends the base fragment with a session hand-off. On the first OnStart with InitRequired set,
 * it requests a session transfer and stores the redirect host and scheme in the shared static
 * fields. It then sets app-mode cookies, copies the response headers and loads the redirect URI.
 * TargetUrl is either handed to the web view client to open after that redirect, or, on later
 * starts, loaded directly, either as an absolute URL or relative to the redirect authority.
 * fromPause is set in OnPause and cleared at the end of OnResume, so the start that follows a
 * pause does not reload a relative target.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using Android.Webkit;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Shared;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.Web
{
    public class BrariTraWebFragment : BrariTraBaseWebFragment
    {
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        /// <summary>
        /// Only when true does the first OnStart perform the session transfer; otherwise that start
        /// loads nothing.
        /// </summary>
        public bool InitRequired = false;
        /// <summary>
        /// Flips to true on the first transfer, so every later OnStart takes the direct-load
        /// branch.
        /// </summary>
        public bool initialised = false;
        /// <summary>
        /// When true, OnStart sets the cache-first mode on the WebView again.
        /// </summary>
        public bool useLocalCache = false;
        private bool fromPause = false;
        /// <summary>
        /// False leaves the WebView Invisible after its view is created, keeping its layout space.
        /// </summary>
        public bool ShouldPresent = true;
        /// <summary>
        /// Treated as absolute when it contains "http", otherwise as a path appended to the
        /// redirect authority.
        /// </summary>
        public string TargetUrl = "";
       
        public BrariTraWebFragment(Action closeAction) : base(closeAction) { }

        /// <summary>
        /// Only this constructor marks the fragment full screen; the closeAction overload does not.
        /// </summary>
        public BrariTraWebFragment()
        {
            IsFullScreen = true;
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container,
            Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            if (ShouldPresent == false)
            {
                WebView!.Visibility = Android.Views.ViewStates.Invisible;
            }

            return view;
        }

        
        public override void OnStart()
        {
            base.OnStart();


            if (useLocalCache == true)
            {
                WebView!.Settings.CacheMode = CacheModes.CacheElseNetwork;
            }

          
            if (initialised == false)
            {
                if (InitRequired == true)
                {
                    initialised = true;
                    // Waits synchronously for the transfer request and keeps the result on the
                    // view model for later starts.
                    WebViewViewModel.redirectData = WebViewViewModel.TransferSessionRequest().Result;

                    baseUrl = WebViewViewModel.redirectData?.RedirectUri?.Host!;
                    scheme = WebViewViewModel.redirectData?.RedirectUri?.Scheme;


                    if (WebViewViewModel.redirectData != null)
                    {
                        if (_featureService.IsFeatureActive("EnforceRemovalOfAppDomain"))
                        {
                            baseUrl = baseUrl.Replace("app.", "www.");
                            WebViewViewModel.redirectData.RedirectUri = new Uri(WebViewViewModel.redirectData.RedirectUri!.AbsoluteUri.Replace("app.", "www."));
                        }

                        var cookieManager = CookieManager.Instance;

                        // Both app-mode cookies are scoped to the redirect host.
                        cookieManager.SetCookie(baseUrl, "UKBrariTraAppMode=true;Domain=" + baseUrl);
                        cookieManager.SetCookie(baseUrl, "UKAppMode=true;Domain=" + baseUrl);

                        IDictionary<string, string> headers = new Dictionary<string, string>();
                        // Set-Cookie headers are skipped, and each remaining header's values are
                        // concatenated without a separator, so values "a" and "b" become "ab".
                        foreach (var header in WebViewViewModel.redirectData.Headers)
                        {
                            if (header.Key != "Set-Cookie")
                            {
                                var headerBuilder = new StringBuilder();
                                foreach (var value in header.Value)
                                {
                                    headerBuilder.Append(value);
                                }

                                headers.Add(header.Key, headerBuilder.ToString());
                            }
                        }

                        if (!string.IsNullOrEmpty(TargetUrl))
                        {
                            if (TargetUrl.Contains("http"))
                            {
                                // brariTraWebViewClient reads this target after the redirect page
                                // loads.
                                brariTraWebViewClient.TargetUrl = TargetUrl;
                            }
                            else
                            {
                                brariTraWebViewClient.TargetUrl = scheme + "://" + WebViewViewModel.redirectData.RedirectUri.Authority + "/" + TargetUrl;
                            }
                        }


                        WebView!.LoadUrl(WebViewViewModel.redirectData.RedirectUri.AbsoluteUri, headers);

                    }
                }
            }
            else
            {
                // Later starts load the target directly: an absolute one always, and a relative
                // one only when not returning from a pause.
                if (TargetUrl.Contains("http"))
                {
                    WebView!.LoadUrl(TargetUrl);
                }
                else
                {
                    if (!fromPause)
                    {
                        WebView!.LoadUrl(scheme + "://" + WebViewViewModel.redirectData?.RedirectUri?.Authority + "/" + TargetUrl);
                    }
                }
            }
        }

        /// <summary>
        /// Stops any in-flight load after the base pause and marks that the next start follows a
        /// pause.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            WebView?.StopLoading();
            fromPause = true;
        }


        /// <summary>
        /// In the tabbed activity, it sets the title on both the fragment header and the toolbar,
        /// and hides the cog, BrariTra, order-tracking and bell buttons on the UI thread.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (Activity is Activities.Start.StartTabbedActivity tabbedActivity)
            {
                Activity!.RunOnUiThread(() =>
                {
                    SetTitleText(TitleText);
                    tabbedActivity.ToolbarController?.UpdateCogVisibility(false);
                    tabbedActivity.ToolbarController!.SetToolbarTitle(TitleText, true);
                    tabbedActivity.ToolbarController!.UpdateBrariTraButtonVisibility(false);
                    tabbedActivity.ToolbarController!.UpdateOrderTrackingVisibility(false);
                    tabbedActivity.ToolbarController?.UpdateBellButtonVisibility(false, false);

                });
            }

            // Cleared after resume, so only the OnStart just before this resume skips the relative
            // reload.
            fromPause = false;
        }
    }
}
