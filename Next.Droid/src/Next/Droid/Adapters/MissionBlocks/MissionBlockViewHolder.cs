/*
 * Row in the mission blocks list that shows a titled image and, when tapped, routes to the linked
 * content. SetupBlock stores the link, title and department, styles the label and card, and loads
 * the image with Glide, sizing the card through a listener action. OnClick does nothing until
 * SetupBlock has given a non-empty URL; otherwise it logs an analytics event and then publishes a
 * message on the TinyMessenger hub chosen by the URL's parsed navigation type.
 */
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Resource.Drawable;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.NavigationUrlParser;
using Xamarin.Essentials;

namespace Next.Droid.Adapters.MissionBlocks
{
    public class MissionBlockViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private TextView _missionBlockTitleText;
        private ImageView _missionBlockImage;
        private CardView _missionBlockImageContainer;
        private string _missionUrl;
        private string _departmentName;
        private string _missionTitle;

        /// <summary>
        /// Services are resolved from the container for each holder on construction;
        /// GetRequiredService throws if any is unregistered.
        /// </summary>
        private readonly INavigationUrlParserService _navigationUrlParserService = Ioc.Default.GetRequiredService<INavigationUrlParserService>();
        private readonly ITinyMessengerHub _messageHubPublisherService = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IControlStyleProvider _styleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
        private readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();

        public MissionBlockViewHolder(View itemView) : base(itemView)
        {
            FindViewsByIds(itemView);
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // Before SetupBlock runs, or with a null or empty link, a tap is ignored and nothing
            // is logged.
            if (string.IsNullOrEmpty(_missionUrl))
                return;

            // Send Firebase analytics event
            SendAnalyticsEvent();

            var missionType = _navigationUrlParserService.GetNavigationUrlType(_missionUrl);

            switch (missionType)
            {
                // This link type logs the event but publishes no message, so the tap has no visible
                // effect for it.
                case NavigationUrlType.ExternalWeb:
                    break;
                case NavigationUrlType.Browser:
                    // Every "#browser" marker is removed before the URL is placed in the external
                    // launch message.
                    _messageHubPublisherService.PublishMessage(new LaunchExternalUrlMessage(this, _missionUrl.Replace("#browser", string.Empty), null, null));
                    break;
                case NavigationUrlType.CMSStorefront:
                    var storefrontMessage = new CMSStorefrontSelectedMessage { PageId = _missionUrl };
                    _messageHubPublisherService.PublishMessage(storefrontMessage);
                    break;
                case NavigationUrlType.ProductListPageKeyword:
                    // The keyword parsed out of the URL starts a keyword search.
                    _messageHubPublisherService.PublishMessage(new PerformKeywordSearchMessage(_navigationUrlParserService.ReturnProductListPageKeyword(_missionUrl), searchType: SearchType.Keyword));
                    break;
                case NavigationUrlType.ProductDetailsPage:
                    // The last six characters are taken as the item number, e.g. a URL ending
                    // "/123456" gives "123456"; a URL shorter than six characters throws.
                    var prodCode = _missionUrl[^6..];

                    var sourceContextType = SourceContextType.ExtrasCarousel;

                    _messageHubPublisherService.PublishMessage(new ProductSelectedMessage(sourceContextType, itemNumber: prodCode));
                    break;
                case NavigationUrlType.ProductListPageCategory:
                    // The filters flag is true when the URL has a "/f/" or "/filters/" segment; if
                    // the provider returns null, the raw URL is published instead.
                    var generalCategoryUrl = _cmsUrlProvider.GetCMSCategoryUrl(_missionUrl, SearchType.Category,_missionUrl.Contains("/f/")  || _missionUrl.Contains("/filters/"));
                    _messageHubPublisherService.PublishAsync(new CategorySelectedMessage(generalCategoryUrl ?? _missionUrl, searchType: SearchType.Category));
                    break;
                default:
                    break;
            }
        }

        private void FindViewsByIds(View itemView)
        {
            _missionBlockTitleText = itemView.FindViewById<TextView>(Resource.Id.titleLabel);
            _missionBlockImage = itemView.FindViewById<ImageView>(Resource.Id.missionBlockImageView);
            _missionBlockImageContainer = itemView.FindViewById<CardView>(Resource.Id.missionBlockImageContainer);
        }

        public void SetupBlock(string missionTitle, string missionImage, string missionUrl, string departmentName)
        {
            _missionUrl = missionUrl;
            _departmentName = departmentName;
            _missionTitle = missionTitle;

            _missionBlockTitleText.Text = missionTitle ?? string.Empty;
            _labelStyleApplicator.ApplyStyle(_missionBlockTitleText, "MissionItemLabel");

            var missionItemBlockViewStyle = _styleProvider.GetStyle<ViewControlStyle>("MissionItemImageView");
            // Only the style's top-left radius is applied, and CardView uses one radius for all
            // corners; CornerRadius.Value throws if the style has no radius.
            _missionBlockImageContainer.Radius = (float)missionItemBlockViewStyle.CornerRadius.Value.TopLeft;

            // Handed to the request listener as its success action; it switches the card to fill
            // the parent's width and wrap its height.
            var action = new Action(() =>
            {
                var layoutParams = _missionBlockImageContainer.LayoutParameters;
                layoutParams.Height = -2; // wrap_content
                layoutParams.Width = -1; // match_parent

                _missionBlockImageContainer.LayoutParameters = layoutParams;
            });

            var requestListener = new GenericGlideRequestListener
            {
                SuccesAction = action
            };
            
            // Glide is tied to the current activity rather than to this row's view, and fades the
            // image in over 150 ms.
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                .Load(missionImage)
                .Transition(DrawableTransitionOptions.WithCrossFade(150))
                .Listener(requestListener)
                .Into(_missionBlockImage);
        }

        private void SendAnalyticsEvent()
        {
            // A null department or title is sent as an empty string under the "header" event.
            var analyticsData = new Dictionary<object, object>
            {
                {"nav_cat_open", _departmentName ?? string.Empty},
                {"nav_mission", _missionTitle ?? string.Empty}
            };

            _analyticsService.SendEventToFirebase("header", analyticsData);
        }
    }
}
