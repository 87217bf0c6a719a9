/*
 * Shows and hides a tooltip over the toolbar and handles messages that open the credit screens and
 * the product pop-up selectors for size, colour, gift card, e-voucher, delivery date and video.
 * Each message handler builds its view model from the service provider, loads it from the message
 * or its PDP context, then moves to the UI thread to navigate to a fragment or show a dialog, and
 * gives the view model a listener that closes that dialog. Most selector handlers show nothing
 * when the "EnhancedPdp" feature is inactive or the message has no PDP context. The tooltip
 * methods share BrariTraToolTipView and the button's TransitionDrawable: showing builds the view
 * lazily, and hiding disposes it and sets it to null. Click handling and a few toolbar helpers
 * complete the toolbar controller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Gms.Location;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomNavigation;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Graphics;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Home;
using Next.Droid.Helpers;
using TelmeZo.Messages;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.Models.SizeGuide;
using Android.Content;
using Android.Content.Res;
using Google.Android.Material.AppBar;
using Google.Android.Material.BottomSheet;
using AndroidX.ConstraintLayout.Widget;
using Android.Preferences;
using AndroidX.RecyclerView.Widget;
using Fragment = AndroidX.Fragment.App.Fragment;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.Messages.International;
using TelmeZo.Models;
using TelmeZo.Extensions;
using Next.Droid.Fragments.BrariTra;
using Next.Droid.Fragments.Web;
using TelmeZo.Messages.Braritra;
using AndroidX.Core.Content;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Pdp;
using Next.Droid.Fragments.ProductPage;
using System.Diagnostics;
using System.Threading;
using Android.Text;
using static Android.Views.ViewGroup;
using Android.Graphics.Drawables;
using Next.Droid.Platform.Dialog;
using Xamarin.Essentials;
using Microsoft.Extensions.DependencyInjection;
using Android.Media.Session;
using Android.Animation;
using static Android.Animation.ValueAnimator;
using AlmeTix.Shared.VideoInApp;
using AlmeTix.Shared.GiftCards;
using AlmeTix.Shared.SizeSelector;
using AlmeTix.Shared.Evouchers;
using AlmeTix.Android.GiftCards;
using AlmeTix.Android.Evouchers;
using AlmeTix.Android.ColorPopup;
using AlmeTix.Android.VideoInApp;
using AlmeTix.Shared.Extensions;
using AlmeTix.Android.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Providers;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Views;
using AndroidX.Navigation.Fragment;
using Square.OkHttp3;
using System.Net.NetworkInformation;
using AlmeTix.Shared.Services.Interfaces;
using System.Reactive.Linq;


namespace Next.Droid.Activities.Start
{
    public partial class StartPhoneActivity : StartBaseActivity, IToolbarUIController, View.IOnClickListener
    {
        // Builds the credit tooltip and places it under the action bar, with its dismiss button
        // aligned to the centre of BrariTraButton. It reads the button's position on screen, so it
        // needs to run after layout.
        void InitBrariTraToolTip()
        {
            // Holds the dismiss button's end margin in pixels, which is worked out from the screen
            // width further down.
            var version = 0;
            // If the hint oval's background is a GradientDrawable, it is recoloured white and
            // assigned back. Any other kind of background is left as it is.
            var background = BrariTraButtonHintOval.Background as GradientDrawable;
            if (background != null)
            {
                background.SetColor(Color.White);
                BrariTraButtonHintOval.Background = background;
            }

            // Inflated without a parent. Its full-size layout params are supplied only when it is
            // added to the container at the end of this method.
            BrariTraToolTipView = LayoutInflater.From(this).Inflate(Resource.Layout.BrariTraToolTip, null) as ConstraintLayout;
            BrariTraToolTipView.FindViewById<ImageView>(Resource.Id.BrariTraToolTipBlobImage).SetRoundedCornerBackground(6, Color.White);
            var brariTraTitle = BrariTraToolTipView.FindViewById<TextView>(Resource.Id.BrariTraTitle);
            var brariTraDescription = BrariTraToolTipView.FindViewById<TextView>(Resource.Id.BrariTraDescription);
            brariTraTitle.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            brariTraDescription.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);

            // The blob's top margin is the theme's action bar height converted to pixels. If the
            // theme does not resolve that attribute, 55 dips are used instead.
            var actionbarSizeTypedValue = new TypedValue();
            var actionBarTop = 0;
            if (Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, actionbarSizeTypedValue, true))
                actionBarTop = TypedValue.ComplexToDimensionPixelSize(actionbarSizeTypedValue.Data, Resources.DisplayMetrics);
            else
                actionBarTop = _pixelDipConverter.GetPixelFromDips(55);

            // After this call, location[0] holds the button's left edge in screen pixels.
            var location = new int[2];
            BrariTraButton.GetLocationOnScreen(location);

            var size = new Point();
            var x = this.WindowManager.DefaultDisplay;
            x.GetSize(size);
            // Gives the button's horizontal centre. Half the width is an integer, so an odd width
            // rounds down. For example, a left edge of 800 px and a width of 90 px give a centre
            // of 845 px.
            var endLocationX = (int)(location[0] + (BrariTraButton?.Width ?? _pixelDipConverter.GetPixelFromDips(45)) / 2);
            // The margin is the distance from the button centre to the screen's right edge, less
            // 32 dips. On a 1080 px screen at density 3 (96 px), that is 1080 - 845 - 96 = 139 px.
            version = size.X - endLocationX - _pixelDipConverter.GetPixelFromDips(32);

            // Cloning the inflated layout's constraints keeps everything defined in XML. Only the
            // blob's top margin and the dismiss button's end margin are overridden before the set
            // is applied back.
            var constraintSet = new ConstraintSet();
            constraintSet.Clone(BrariTraToolTipView);
            constraintSet.Connect(Resource.Id.BrariTraToolTipBlobImage, (int)ConstraintSet.Top, Resource.Id.BrariTraToolTipParent, (int)ConstraintSet.Top, actionBarTop);
            constraintSet.Connect(Resource.Id.BrariTraToolTipDismissButton, (int)ConstraintSet.End, Resource.Id.BrariTraToolTipParent, (int)ConstraintSet.End, version);
            constraintSet.ApplyTo(BrariTraToolTipView);

            var layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            BrariTraToolTipContainer.AddView(BrariTraToolTipView, layoutParams);
        }

        /// <summary>
        /// Does nothing unless the fragment manager holds exactly three fragments and one of them
        /// is tagged with HomeFragment's type name. This ties the tooltip to that one fragment
        /// arrangement.
        /// </summary>
        public void ShowBrariTraToolTip()
        {
            if (this.SupportFragmentManager.Fragments.Count == 3)
            {
                if (this.SupportFragmentManager.Fragments.Any(x => x.Tag == typeof(Next.Droid.Fragments.Home.HomeFragment).Name))
                {
                    // Sets the "ToolTipBlobKey" preference to true each time the tooltip is shown,
                    // before the fade begins.
                    PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutBoolean("ToolTipBlobKey", true).Apply();
                    appbarLayout.SetExpanded(true, false);
                    // The cast throws if the button's drawable is not a TransitionDrawable;
                    // HideBrariTraToolTip makes the same cast.
                    var transitionDrawableOutline = (TransitionDrawable)BrariTraButton.Drawable;
                    // With cross-fade enabled, the first layer fades out while the second fades
                    // in, instead of the second being drawn over an opaque first layer.
                    transitionDrawableOutline.CrossFadeEnabled = true;

                    // The tooltip view is built lazily and reused. HideBrariTraToolTip disposes it
                    // and sets it to null, so the next show inflates it again.
                    if (BrariTraToolTipView == null)
                    {
                        InitBrariTraToolTip();
                    }

                    // The tooltip and the hint oval fade from 0 to 1 together over 500 ms. The
                    // outline transition starts when the animation starts and uses the same
                    // duration, so all three stay in step.
                    float animatedValue = 0;
                    var valueAnimator = ValueAnimator.OfFloat(0f, 1f);
                    valueAnimator.SetDuration(500);
                    valueAnimator.Update += (sender, e) =>
                    {
                        animatedValue = (float)e.Animation.AnimatedValue;
                        BrariTraToolTipView.Alpha = animatedValue;
                        BrariTraButtonHintOval.Alpha = animatedValue;
                    };
                    valueAnimator.AnimationStart += (sender, e) => transitionDrawableOutline.StartTransition(500);
                    // The listener is attached only after the fade-in ends. Setting a click
                    // listener also makes the view clickable, so from then on taps on the tooltip
                    // are consumed instead of reaching the views beneath it.
                    valueAnimator.AnimationEnd += (sender, e) => BrariTraToolTipView?.SetOnClickListener(this);
                    valueAnimator.Start();
                }
            }
        }

        public void HideBrariTraToolTip()
        {
            // The outline transition is reversed even when no tooltip view exists; only the fade
            // and removal depend on BrariTraToolTipView.
            var transitionDrawableOutline = (TransitionDrawable)BrariTraButton.Drawable;
            transitionDrawableOutline.CrossFadeEnabled = true;
            if (BrariTraToolTipView != null)
            {
                // Mirrors the show animation: the alpha goes from 1 to 0 over 500 ms while the
                // outline transition is reversed over the same time.
                float animatedValue = 1;
                var valueAnimator = ValueAnimator.OfFloat(1f, 0f);
                valueAnimator.SetDuration(500);
                valueAnimator.AnimationStart += (sender, e) => transitionDrawableOutline.ReverseTransition(500);
                valueAnimator.Update += (sender, e) =>
                {
                    animatedValue = (float)e.Animation.AnimatedValue;
                    BrariTraToolTipView.Alpha = animatedValue;
                    BrariTraButtonHintOval.Alpha = animatedValue;
                };
                valueAnimator.AnimationEnd += (sender, e) =>
                {
                    // Teardown happens in this order: clear the listener, remove the view from the
                    // container, dispose the view, then clear the field. Clearing the field means
                    // the next show inflates a fresh view.
                    BrariTraToolTipView?.SetOnClickListener(null);
                    BrariTraToolTipContainer.RemoveView(BrariTraToolTipView);
                    BrariTraToolTipView?.Dispose();
                    BrariTraToolTipView = null;
                };
                valueAnimator.Start();
            }
        }

        public void CenterToolbarTitleText(bool fromNewMenuLayout = false)
        {
            // Centres the text, then pads 60 dips on one side only. The padding goes on the left
            // for right-to-left languages and on the right otherwise; at density 3 that is 180 px.
            ToolbarTitleText.Gravity = GravityFlags.Center;
            var right = 0;
            var left = 0;
            if (_clientSession.Country.SelectedLanguage.IsRightToLeft)
                left = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);
            else
                right = (int)_pixelDipConverter.GetPixelFromDipsFloat(60);

            ToolbarTitleText.SetPadding(left, 0, right, 0);
        }

        // Does nothing unless the current session includes the "BrariTra" feature. Navigation runs
        // on the UI thread because messages may arrive on a background thread.
        protected void InitBrariTraMessageReceived(InitiateBrariTraMessage message)
        {
            if (ClientSession.Current?.FeatureIncluded("BrariTra") ?? false)
            {
                RunOnUiThread(() =>
                {
                    // The target URL comes from the message, and InitRequired is set on every
                    // fragment opened this way.
                    var fragment = new BrariTraWebFragment
                    {
                        TargetUrl = message.TargetURL,
                        InitRequired = true
                    };
                    fragment.TitleText = "Next Credit".Translate();
                    // The fragment's close action goes through OnBackPressed, the same path as the
                    // system back button.
                    fragment.CloseCallback = () =>
                    {
                        OnBackPressed();
                    };
                    fragment.IsFullScreen = true;
                    // The tag "BraritraWebViewFragment" is stored with the back-stack entry.
                    Navigate(fragment, addToBackStack: true, drawerIndicatorEnabled: false, "BraritraWebViewFragment");
                });
            }
        }

        // Loads the URL only when the topmost fragment is a BrariTraWebFragment whose WebView is
        // not null; in every other case the message is ignored.
        protected void BrariTraMyAccountMessageReceived(BrariTraMyAccountMessage message)
        {
            RunOnUiThread(() =>
            {
                ((SupportFragmentManager.Fragments?.LastOrDefault() as BrariTraWebFragment)
                    ?.WebView)
                    ?.LoadUrl(message.TargetUrl);
            });
        }

        // Does nothing unless the "BrariTra" feature is included. When the message has no username,
        // the username and password come from the keychain, if stored, and replace the message's
        // password as well.
        protected void PinEntryMessageReceived(PinEntryMessage message)
        {
            if (ClientSession.Current?.FeatureIncluded("BrariTra") ?? false)
            {
                RunOnUiThread(() =>
                {
                    var fragment = new PinFragment();
                    // The presentation style, username and password are first copied from the
                    // message. The keychain lookup below can then overwrite both credentials
                    // together.
                    fragment.ViewModel.PresentationStyle = message.PresentationStyle;
                    fragment.ViewModel.Username = message.Username;
                    fragment.ViewModel.Password = message.Password;

                    if (string.IsNullOrEmpty(message.Username))
                    {
                        // The result is a pair: Item1 is the username and Item2 is the password. A
                        // null result leaves the message's values in place.
                        var result = KeychainService.GetUsernamePasswordFromKeychain();
                        if (result != null)
                        {
                            fragment.ViewModel.Username = result.Item1;
                            fragment.ViewModel.Password = result.Item2;
                        }
                    }

                    PopBraritraFragments();
                    Navigate(fragment, addToBackStack: true, drawerIndicatorEnabled: false, "BraritraPinFragment");
                });
            }
        }

        // Unlike the other credit handlers, this one does not check the "BrariTra" feature flag.
        protected void ExperianResultMessageReceived(ExperianResultMessage message)
        {
            RunOnUiThread(() =>
            {
                var fragment = new ExperianFragment();
                // The whole message is handed to the view model as its result.
                fragment.ViewModel.ExperianRes = message;
                Navigate(fragment, addToBackStack: true, drawerIndicatorEnabled: false, "BraritraExperianFragment");
            });
        }

        protected async void SignOutMessageReceived(SignoutMessage message)
        {
            // Sign-out is awaited first, so fragments are popped and the connection check runs
            // only after it has completed.
            await ClientSession.Current?.keychainService?.HardSignOut(true)!;
            PopBraritraFragments();
            // When the session is still connected after sign-out, a new InitiateBrariTraMessage
            // for the sign-in path is published, marked as an existing customer. This is the
            // message type that InitBrariTraMessageReceived accepts.
            if (ClientSession.Current?.IsConnected ?? false)
            {
                MessengerHub.PublishAsync(new InitiateBrariTraMessage
                {
                    TargetURL = "secure/account/myaccount/braritra/signin",
                    ExistingNPCustomer = true
                });
            }
        }

        private void LaunchSizeSelectorReceived(LaunchSizeSelectorMessage sizeSelectorMessage)
        {
            // When collect-in-store applies, both the feature and the message's availability flag
            // must be true. The whole flow is then handed to LaunchSizeSelectionWithCollectInStore
            // and nothing below runs.
            if (_featureService.IsFeatureActive("CollectInStore") && sizeSelectorMessage.IsAvailableForCollectInStore)
            {
                LaunchSizeSelectionWithCollectInStore(sizeSelectorMessage);
                return;
            }

            var sizeSelectorViewModel = _serviceProvider.Construct<SizeSelectorViewModel>();
            // The opened-selector analytics event is sent before the product source is checked. It
            // therefore fires even when the method later returns without a dialog.
            sizeSelectorViewModel.SendEventToAnalyticsOfOpenedSizeSelector(sizeSelectorMessage.IsSideAddToBagClicked);
            sizeSelectorViewModel.ShouldImmediatelyUpdateSize = sizeSelectorMessage.ShouldImmediatelyUpdateSize;
            // The category is compared case-insensitively with "Giftcard", so "GIFTCARD" gives
            // true, and a null category gives false.
            bool isGiftCard = sizeSelectorMessage.ItemCategory?.Equals("Giftcard", StringComparison.OrdinalIgnoreCase) ?? false;

            // Item options take priority over page details. If the message carries neither, the
            // method returns before any sizing guide request or dialog.
            if (sizeSelectorMessage.ProductItemInfoOptions is { } productItemInfoOptions)
            {
                sizeSelectorViewModel.LoadProduct(
                    productItemInfoOptions.IsSaleEventItem,
                    productItemInfoOptions.Options,
                    productItemInfoOptions.ActiveOption,
                    productItemInfoOptions.RawItemNumber,
                    null,
                    sizeGuide: sizeSelectorViewModel.ShouldShowSizingGuideElement(sizeSelectorMessage.HasSizeGuide),
                    isGiftCard: isGiftCard,
                    productItemInfoOptions.IsPremiumBrand.GetValueOrDefault());
            }
            else if (sizeSelectorMessage.ProductPageDetailsViewModel is { } productDetailsModel)
            {
                // The page-details path always passes false for the sale-event and premium-brand
                // arguments. It supplies clearance info, where the item-options path passes null.
                sizeSelectorViewModel.LoadProduct(
                    false,
                    productDetailsModel.ActiveOptions,
                    productDetailsModel.ActiveOption,
                    productDetailsModel.ItemNumber,
                    productDetailsModel.ClearanceItemInfoItem,
                    sizeGuide: productDetailsModel.ShouldShowSizingGuideElement(),
                    isGiftCard: isGiftCard,
                    false);
            }
            else
            {
                return;
            }

            // The catalogue service's GetSizingGuide is passed as a delegate; the view model
            // decides whether to call it.
            sizeSelectorViewModel.GetSizingGuideIfNeeded(_catalogueService.GetSizingGuide);

            RunOnUiThread(() =>
            {
                // If the provider returns no fragment, no dialog is shown and the view model gets
                // no listener.
                var fragment = _fragmentProvider.Value.CreateFragment<SizeSelectorViewModel>(sizeSelectorViewModel, this);
                if (fragment != null)
                {
                    var selectSizeDialog = new SelectSizeDialog(sizeSelectorViewModel, fragment, sizeSelectorMessage);
                    selectSizeDialog.Show(SupportFragmentManager, "SelectSizePopup");
                    // The dialog becomes the view model's size selector listener only after it has
                    // been shown.
                    sizeSelectorViewModel.SizeSelectorListener = selectSizeDialog;
                }
            });
        }

        private void LaunchSizeSelectionWithCollectInStore(LaunchSizeSelectorMessage sizeSelectorMessage)
        {
            // A new dialog manager is created for each message. It receives the messenger hub, the
            // service provider and the fragment provider.
            new SizeSelectionDialogManager(MessengerHub, _serviceProvider, _fragmentProvider.Value).ShowDialog(sizeSelectorMessage, this);
        }

        private void LaunchEvoucherDesignSelectorReceived(LaunchEvoucherDesignSelectorMessage designSelectorMessage)
        {
            // This handler shows nothing unless "EnhancedPdp" is active and the message has a PDP
            // context. The designs come from the active sub-style's colours, the active colour and
            // the item code of the content's shot.
            var designSelectorViewModel = _serviceProvider.Construct<EvoucherDesignSelectorViewModel>();
            designSelectorViewModel.IsSideAddToBagClicked = designSelectorMessage.IsSideAddToBagClicked;

            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (designSelectorMessage.PdpContext is { } pdpContext)
                {
                    designSelectorViewModel.LoadDesigns(pdpContext.ActiveSubStyle.Colours, pdpContext.ActiveColor, pdpContext.Content.Shot.GetItemCode());
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            RunOnUiThread(() =>
            {
                var selectDesignDialog = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<EvoucherDesignSelectorViewModel>>(designSelectorViewModel, false, _fragmentProvider.Value));
                // The listener gets the dialog's ClosePopup, so the view model can close the
                // dialog that hosts it.
                designSelectorViewModel.EvoucherDesignSelectorListener = new EvoucherDesignSelectorAndroidListener(designSelectorMessage, selectDesignDialog.ClosePopup);
                selectDesignDialog.Show(SupportFragmentManager, "SelectDesignPopup");
            });
        }

        private void LaunchGiftCardDetailsSelector(LaunchGiftCardDetailsSelectorMessage detailsSelectorMessage)
        {
            var detailsSelectorViewModel = _serviceProvider.Construct<GiftCardDetailsSelectorViewModel>();
            detailsSelectorViewModel.IsSideAddToBagClicked = detailsSelectorMessage.IsSideAddToBagClicked;
            // The opened analytics event is sent before the feature and context checks, so it
            // fires even when no dialog follows.
            detailsSelectorViewModel.SendOpenedEventToAnalytics();

            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (detailsSelectorMessage.PdpContext is { } pdpContext)
                {
                    // Recipient details come from the PDP context. The message validation string
                    // is taken from the first style of the content's shot.
                    detailsSelectorViewModel.LoadDetails(pdpContext.GiftCardRecipientDetails, pdpContext.Content?.Shot?.Styles?.FirstOrDefault().MessageValidationString);
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            RunOnUiThread(() =>
            {
                // Any exception thrown while building or showing the dialog is caught and
                // discarded. In that case no dialog appears and no error is raised.
                try
                {
                    var fragment = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<GiftCardDetailsSelectorViewModel>>(detailsSelectorViewModel, false, _fragmentProvider.Value));
                    detailsSelectorViewModel.GiftCardDetailsSelectorListener = new GiftCardDetailsSelectorAndroidListener(detailsSelectorMessage, fragment.ClosePopup);
                    fragment.Show(SupportFragmentManager, "GiftCardDetailsFragment");
                }
                catch
                {
                }
            });
        }

        private void LaunchEvoucherDetailsSelectorReceived(LaunchEvoucherDetailsSelectorMessage detailsSelectorMessage)
        {
            var detailsSelectorViewModel = _serviceProvider.Construct<EvoucherDetailsSelectorViewModel>();
            detailsSelectorViewModel.IsSideAddToBagClicked = detailsSelectorMessage.IsSideAddToBagClicked;

            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (detailsSelectorMessage.PdpContext is { } pdpContext)
                {
                    // Maps each predefined message's short description to its full description.
                    // For example, entries with "Happy Birthday" and "" as short descriptions give
                    // one key. Add throws on a repeated short description.
                    var predefinedMessages = new Dictionary<string, string>();
                    if (pdpContext.Content?.Shot?.Messages != null)
                    {
                        foreach (var message in pdpContext.Content.Shot.Messages)
                        {
                            // An entry is kept only when both keys are present and neither value
                            // is null or empty. Every other entry is skipped.
                            if (message.ContainsKey("PredefinedMessageShortDescription") &&
                                !string.IsNullOrEmpty(message["PredefinedMessageShortDescription"]) &&
                                message.ContainsKey("PredefinedMessageDescription") &&
                                !string.IsNullOrEmpty(message["PredefinedMessageDescription"]))
                            {
                                predefinedMessages.Add(message["PredefinedMessageShortDescription"], message["PredefinedMessageDescription"]);
                            }
                        }
                    }

                    detailsSelectorViewModel.LoadDetails(pdpContext.EvoucherRecipientDetails, predefinedMessages);
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            RunOnUiThread(() =>
            {
                var selectEvoucherDetailDialog = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<EvoucherDetailsSelectorViewModel>>(detailsSelectorViewModel, false, _fragmentProvider.Value));
                detailsSelectorViewModel.EvoucherDetailsSelectorListener = new EvoucherDetailsSelectorAndroidListener(detailsSelectorMessage, selectEvoucherDetailDialog.ClosePopup);
                selectEvoucherDetailDialog.Show(SupportFragmentManager, "SelectEvoucherDetailsFragment");
            });
        }

        private void LaunchColorPopupMessageReceived(LaunchColorPopupMessage message)
        {
            // This handler has no feature or context check: the colours from the message are
            // loaded and the popup is always shown.
            var colorPopupViewModel = _serviceProvider.Construct<ColorPopupViewModel>();
            colorPopupViewModel.SetProductColors(message.ItemNumber, message.Title, message.ProductColors);

            RunOnUiThread(() =>
            {
                var selectColourDialog = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<ColorPopupViewModel>>(colorPopupViewModel, false, _fragmentProvider.Value));
                // The listener gets both the dialog's ClosePopup and the message's
                // ColorSelectedAction.
                colorPopupViewModel.ColorPopupListener = new ColorSelectionAndroidListener(selectColourDialog.ClosePopup, message.ColorSelectedAction);
                // The fragment tag comes from the listener class's constant.
                selectColourDialog.Show(SupportFragmentManager, ColorSelectionAndroidListener.ColorSelectionPopup);
            });
        }

        private void LaunchGiftCardDeliveryDateSelectorMessageReceived(LaunchGiftCardDeliveryDetailsSelectorMessage deliveryDateSelectorMessage)
        {
            var deliveryDateSelectorViewModel = _serviceProvider.Construct<GiftCardDeliveryDetailsSelectorViewModel>();
            deliveryDateSelectorViewModel.IsSideAddToBagClicked = deliveryDateSelectorMessage.IsSideAddToBagClicked;

            // A dialog appears only if "EnhancedPdp" is active, the PDP context exists, the lead
            // style has delivery options, and the active option's price parses. Any other case
            // returns silently.
            if (_featureService.IsFeatureActive("EnhancedPdp"))
            {
                if (deliveryDateSelectorMessage.PdpContext is { } pdpContext)
                {
                    if (pdpContext.LeadStyle?.DeliveryOptions is { } deliveryOptions)
                    {
                        // The price is parsed with invariant culture and NumberStyles.Any.
                        // "1,250.50" gives 1250.5, while "£25" fails because the invariant
                        // currency symbol is not £, and the method returns.
                        if (!double.TryParse(pdpContext.ActiveOption.Price, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var giftCardPriceWithoutCurrency))
                        {
                            return;
                        }

                        // Excluded delivery dates may be null when the lead style has none.
                        deliveryDateSelectorViewModel.LoadDetails(pdpContext.GiftCardDeliveryDetails, giftCardPriceWithoutCurrency, deliveryOptions, pdpContext.LeadStyle?.ExcludedDeliveryDates);
                        RunOnUiThread(() =>
                        {
                            var selectDeliveryDateDialog = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<GiftCardDeliveryDetailsSelectorViewModel>>(deliveryDateSelectorViewModel, false, _fragmentProvider.Value));
                            deliveryDateSelectorViewModel.GiftCardDeliveryDetailsSelectorListener = new GiftCardDeliveryDetailsSelectorAndroidListener(deliveryDateSelectorMessage, selectDeliveryDateDialog.ClosePopup);
                            selectDeliveryDateDialog.Show(SupportFragmentManager, "SelectDeliveryDatePopup");
                        });
                    }
                }
            }
        }

        private void LaunchVideoMessageReceived(LaunchVideoMessage launchVideoMessage)
        {
            // The video URL is passed to the view model's constructor. This handler has no feature
            // check, so it always shows the dialog.
            var videoPageViewModel = _serviceProvider.Construct<VideoPageViewModel>(launchVideoMessage.VideoUrl);

            RunOnUiThread(() =>
            {
                var videoDialog = new AnimatedDialog(_serviceProvider.Construct<FormsContainerFragment<VideoPageViewModel>>(videoPageViewModel, false, _fragmentProvider.Value));
                // The listener only needs the dialog's ClosePopup, so the video page can close its
                // own dialog.
                videoPageViewModel.VideoPageListener = new VideoPageListener(videoDialog.ClosePopup);
                videoDialog.Show(SupportFragmentManager, "VideoPageFragment");
            });
        }

        private void SelectedCountryInfoMessageReceived(SelectedCountryInfoMessage obj)
        {
            // The timer starts before the country selector launches, so the measured time includes
            // the activity transition.
            _loggingProvider.StartTimerAction("Timer.Settings.HomepageToCountrySelector.FullyLoaded");
            var myIntent = new Intent(this, typeof(CountrySelectActivity));
            // The selector is told the user opened it. Its result comes back to this activity
            // under request code 117.
            StartActivityForResult(myIntent.PutExtra("userInitiatedSelector", true), 117);
        }

        public void OnClick(View v)
        {
            // Taps on the tooltip parent end here with no action. The listener on the tooltip
            // exists only to consume them.
            if (v.Id == Resource.Id.BrariTraToolTipParent)
            {
                return;
            }

            // Track order is handled by TrackOrderButtonSelected. The toolbar icon and the home
            // menu button both close every open drawer. Any other view id is ignored.
            if (v.Id == Resource.Id.trackOrder)
            {
                TrackOrderButtonSelected();
            }
            else if (v.Id is Resource.Id.ToolbarIcon or Resource.Id.homeMenuNavigationButton)
            {
                drawerLayout.CloseDrawers();
            }
        }

        public void UpdateToolbarVisibility(bool isVisible)
        {
            // Gone removes the toolbar from layout as well as hiding it, so other views can take
            // its space.
            Toolbar.Visibility = (isVisible ? ViewStates.Visible : ViewStates.Gone);
        }

        public void HomepageLoadComplete()
        {
            // If there is no ad tray fragment, nothing happens.
            AdTrayFragment?.HomepageLoaded();
        }

        private void TrayAdDismissed(object sender, EventArgs args)
        {
            // The dismissal is recorded on the home view model before the ad view setup runs
            // again, so the setup can see the new flag.
            _homeFragment.ViewModel.DidDismissAdTray = true;
            _homeFragment.GoogleAdViewSetup();

            // The tray fragment is removed in its own transaction. Commit schedules the removal
            // instead of running it immediately.
            var fragmentTransaction = SupportFragmentManager.BeginTransaction();
            fragmentTransaction.Remove(AdTrayFragment);
            fragmentTransaction.Commit();
        }

        public void ResetToolbarPosition()
        {
        }

        public void ShowLoadingIndicator(bool visible)
        {
        }

        public void UpdateCogVisibility(bool isVisible)
        {
        }

        public void UpdateDisplayHomeVisibility(bool isVisible)
        {
        }

        public void AddSeasonsLogo(string departmentName)
        {
        }

        public void RemoveDepartmentLogo()
        {
        }

        private async Task CheckLingeriePassValues()
        {
            // The band size is read from local storage, defaulting to an empty string. A missing
            // or empty value publishes the details message; any stored value publishes the
            // recommendation message.
            var passportBandSize = await _keyValueStorageService.LocalGetAsync<string>("lingerie_passport_band_size", string.Empty);
            if (string.IsNullOrEmpty(passportBandSize))
            {
                MessengerHub.PublishAsync(new LingeriePassDetailsMessage());
            }
            else
            {
                MessengerHub.PublishAsync(new LingeriePassRecommendationMessage());
            }
        }
    }
}
