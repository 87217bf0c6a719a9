/*
 * Builds the rows of a debug settings screen and shows them in a RecyclerView. The rows cover
 * session identifiers, editable environment values, configuration keys, debug tools and recently
 * recorded tracking events. RefreshAdapter rebuilds the whole list in a fixed order and then
 * redraws. AddApiKeys goes first because it replaces the list, and every later builder appends to
 * it. Row actions copy a value to the clipboard and show a toast, or open a dialog that writes
 * preferences or session state and then rebuilds, or publish a messenger message. Services are
 * resolved once per adapter through field initializers, and each row is bound through
 * SettingsViewHolder into one shared layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Preference;
using AndroidX.RecyclerView.Widget;

using Prisatix.Xamarin;

using Microsoft.Extensions.DependencyInjection;

using Next.Droid.Platform.Enumerations;
using Next.Droid.Platform.Models;

using TinyMessenger;

using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Infrastructure.LaunchDarkly;
using AlmeTix.Shared.Infrastructure.RealtimeIngressTracking;
using AlmeTix.Shared.Infrastructure.SearchPixelTracking;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

using Xamarin.Essentials;

using Clipboard = Xamarin.Essentials.Clipboard;

namespace Next.Droid.Adapters.DebuggingTools
{
    /// <summary>
    /// Dialogs are built on the context passed to the constructor, while toasts and row icons use
    /// the application context.
    /// </summary>
    public class SettingsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Each refresh assigns a new list here rather than clearing the old one, so a reference
        /// taken before a refresh keeps the old rows.
        /// </summary>
        public List<DebugSettingsMenuItem> DebugMenuItems { get; private set; } = new List<DebugSettingsMenuItem>();

        /// <summary>
        /// GetRequiredService throws when a service is not registered, so a missing registration
        /// makes construction fail instead of leaving a null field.
        /// </summary>
        private readonly IConfigurationProvider _configurationProvider =
            Ioc.Default.GetRequiredService<IConfigurationProvider>();

        private readonly IKeyValueStorageService _keyValueStorageService =
            Ioc.Default.GetRequiredService<IKeyValueStorageService>();

        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();

        private readonly IExponeaTrackingService _exponeaTrackingService =
            Ioc.Default.GetRequiredService<IExponeaTrackingService>();

        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        private readonly IPixelTrackingEventCollectionService _eventCollectionService =
            Ioc.Default.GetRequiredService<IPixelTrackingEventCollectionService>();

        private readonly IRealtimeIngressTrackingEventCollectionService _realtimeEventCollectionService =
            Ioc.Default.GetRequiredService<IRealtimeIngressTrackingEventCollectionService>();

        private readonly IPrisatix _prisatix = Ioc.Default.GetRequiredService<IPrisatix>();

        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly ILaunchDarklyService _launchDarklyService = Ioc.Default.GetRequiredService<ILaunchDarklyService>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IAppSettingsProvider _appSettingsProvider = Ioc.Default.GetRequiredService<IAppSettingsProvider>();

        /// <summary>
        /// Held only by this adapter instance. A new adapter starts with it null, so the Debug
        /// Identifier row shows its prompt text again even if an ID was set on an earlier screen.
        /// </summary>
        private string debug_id;

        private Context _context;
        /// <summary>
        /// Cached copies of the page IDs shown in the rows. The edit dialogs overwrite them, so a
        /// refreshed row shows the entered value without reading the provider again.
        /// </summary>
        private string _cmsHomepagePageId;
        private string _pdpPageId;
        
        public SettingsAdapter(Context context)
        {
            _context = context;
            // Field initializers run before the constructor body, so _appSettingsProvider is
            // already resolved here.
            _cmsHomepagePageId = _appSettingsProvider.CMSHomepagePageId;
            _pdpPageId = _appSettingsProvider.PdpPageId;
            // Builds the first list inside the constructor, so ItemCount is correct before the
            // RecyclerView first asks for it.
            RefreshAdapter();
        }

        /// <summary>
        /// The call order matters. AddApiKeys creates the new list, so rows added by any builder
        /// called before it would be thrown away. The event builders query their services again on
        /// every call, which is how the Press to Refresh rows load new events. NotifyDataSetChanged
        /// redraws every row because positions can shift between refreshes.
        /// </summary>
        public void RefreshAdapter()
        {
            AddApiKeys();
            AddDebugToolItems();
            AddBloomreachPixelTrackingLogItems();
            AddRealtimeGaEventTrackingLogItems();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Starts a fresh list. The session rows below are added only when their value is
        /// non-empty, so the number and positions of later rows can change from one refresh to the
        /// next.
        /// </summary>
        private void AddApiKeys()
        {
            DebugMenuItems = new List<DebugSettingsMenuItem>();

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.Divider, "Account Details", ""));
            // The null-conditional covers a missing AppCookies object, and a null or empty RPId
            // skips the row entirely.
            if (!string.IsNullOrEmpty(_clientSession.AppCookies?.RPId))
            {
                DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "RPID",
                    _clientSession?.AppCookies.RPId, (() =>
                    {
                        // Copy actions read the value again when tapped instead of reusing the
                        // displayed text. If the session changed since the last refresh, the
                        // copied value can differ from the one shown. The clipboard task is not
                        // awaited, so the toast appears as soon as the copy starts.
                        Clipboard.SetTextAsync(_clientSession.AppCookies.RPId).FireAndForget();
                        SendSuccessToast();
                    }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
            }
            if (!string.IsNullOrEmpty(_clientSession.CurrentSession?.VisitorId))
            {
                DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Visitor ID",
                    _clientSession.CurrentSession.VisitorId, (() =>
                    {
                        Clipboard.SetTextAsync(_clientSession.CurrentSession.VisitorId).FireAndForget();
                        SendSuccessToast();
                    }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
            }
            if (!string.IsNullOrEmpty(_clientSession.CurrentSession?.SessionId))
            {
                DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption,
                    "Session ID", _clientSession.CurrentSession.SessionId, (() =>
                    {
                        Clipboard.SetTextAsync(_clientSession.CurrentSession.SessionId).FireAndForget();
                        SendSuccessToast();
                    }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
            }

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.Divider, "Environmental Configurations", ""));
            // Passes the edit method as the tap action. The row text comes from the cached field,
            // which EditCmsHomepagePageId updates.
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "CMS Homepage", _cmsHomepagePageId,
                EditCmsHomepagePageId, ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Banner Id (PDP)", _pdpPageId,
                EditBannerPageId, ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));

            // This row gets two actions. The lambda after the icon is the edit dialog that the row
            // text calls tap and hold. The current segment is appended after a line break so it
            // shows under the instruction.
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "MasId",
                "Tap to set if empty. Tap and hold to edit.\r\n"+_clientSession.AppCookies.ManualAudienceSegment, (() =>
                {
                    // A tap only fills in the preset when the segment is empty, so a value entered
                    // through the edit dialog is not overwritten.
                    if (!string.IsNullOrEmpty(_clientSession.AppCookies.ManualAudienceSegment)) return;
                    _clientSession.AppCookies.ManualAudienceSegment = "ID=PH1_Z|PH2_Z|PH3_Z|PH4_Z|PH5_Z|PH6_Z|CP1_Z|CP2_Z|CP3_Z|CP4_Z|CP5_Z|CP6_Z|NI1_Z|NI2_Z|NI3_Z|NI4_Z|NI5_Z|NI6_Z|SS1_NONE|SS2_PUSA|SS3_EMY|SS4_PUSA|SS5_PUSA|SS6_Z|ST1_POBA|BC1_Z|BC2_Z|BC3_Z|BC4_Z|BC5_Z|BC6_Z|BC7_Z|BC8_Z|BC9_Z|BC10_Z|BC11_Z|BC12_Z|BC13_Z|BC14_Z|BA1_NONE|BA2_NONE|BA3_NONE|HI1_Z|ES1_Z|VP1_Z|VP2_Z|PS1_low|NV1_Z|PH7_Z|PH8_Z|PH9_Z|PH10_Z|PH11_Z|PH12_Z|PE1_Z|WN1_HOD|WN2_FAT|WN3_YOC";
                    // Rebuilds the list so the row text shows the newly assigned segment.
                    RefreshAdapter();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon),() =>
                {
                    var builder = new AlertDialog.Builder(_context);
                    var editText = new EditText(_context);
                    // The multi-line flag is OR-ed into the existing input type, so the default
                    // text class stays in place.
                    editText.InputType |= Android.Text.InputTypes.TextFlagMultiLine;
                    editText.Text = _clientSession.AppCookies.ManualAudienceSegment;

                    builder.SetView(editText);
                    builder.SetPositiveButton("Save", (s, e) =>
                    {
                        // Saves whatever was typed, including an empty string. An empty save
                        // clears the segment, so the next tap on the row assigns the preset again.
                        _clientSession.AppCookies.ManualAudienceSegment = editText.Text;
                        RefreshAdapter();
                    });
                    // The empty handler only gives the dialog a Cancel button, which dismisses it
                    // without changing anything.
                    builder.SetNegativeButton("Cancel", (s, e) => { });

                    builder.Show();
                }));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.Divider, "Api Keys", ""));
            // Each configuration row shows the full configured value, copies it on tap, and uses
            // the icon of the service it belongs to.
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Branch Api Key",
                _configurationProvider.BranchKey, (() =>
                {
                    Clipboard.SetTextAsync(_configurationProvider.BranchKey).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.branch_icon)));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "App Center Key",
                _configurationProvider.AppCenterKey, (() =>
                {
                    Clipboard.SetTextAsync(_configurationProvider.AppCenterKey).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.app_center_icon)));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Exponea Base Url",
                _configurationProvider.ExponeaBaseUrl, (() =>
                {
                    Clipboard.SetTextAsync(_configurationProvider.ExponeaBaseUrl).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.exponea_icon)));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Exponea Project Key",
                _configurationProvider.ExponeaProjectToken, (() =>
                {
                    Clipboard.SetTextAsync(_configurationProvider.ExponeaProjectToken).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.exponea_icon)));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Exponea Access Token",
                _configurationProvider.ExponeaAccessToken, (() =>
                {
                    Clipboard.SetTextAsync(_configurationProvider.ExponeaAccessToken).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.exponea_icon)));

            // This domain comes from the session's app config, not the configuration provider.
            // Both event sections below also use it to pick their empty-state message.
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Bloomreach Pixel Tracking Base Url",
                _clientSession.AppConfig.BloomReachPixelTrackDomain, (() =>
                {
                    Clipboard.SetTextAsync(_clientSession.AppConfig.BloomReachPixelTrackDomain).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.exponea_icon)));

              // These values are read when the list is built, while the copy action reads them
              // again at tap time.
              DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "LaunchDarkly MobileKey",
                _launchDarklyService.CurrentEnvironmentKey, (() =>
                {
                    Clipboard.SetTextAsync(_launchDarklyService.CurrentEnvironmentKey).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));

              DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "LaunchDarkly Context",
                _launchDarklyService.CurrentContext, (() =>
                {
                    Clipboard.SetTextAsync(_launchDarklyService.CurrentContext).FireAndForget();
                    SendSuccessToast();
                }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
        }

        /// <summary>
        /// These rows are appended after the configuration section. Two of them use their own item
        /// types instead of DebugOption.
        /// </summary>
        private void AddDebugToolItems()
        {
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.Divider, "Debug Tools", ""));
            // The text depends on debug_id at build time. ShowEditTextFieldPopUp does not rebuild
            // the list, so the new text appears only after the next refresh. Taps alternate
            // between setting a new ID and clearing it.
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Debug Identifier",
                (!string.IsNullOrEmpty(debug_id)) ? "Your debug ID is currently " + debug_id : "Clicking here will allow you to add a debug ID to your session to make it easier to find within Firebase.", () => ShowEditTextFieldPopUp(),
                ContextCompat.GetDrawable(Application.Context, Resource.Drawable.firebase_icon)));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.PublishDeepLink, "Publish Deep Link Message",
                "Publish a deep link message to test a URL. This is useful to test storefronts and the like.", () => EditDeepLinkUrl(),
                ContextCompat.GetDrawable(Application.Context, Resource.Drawable.firebase_icon)));

            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.PdpItemCode, "Navigate to PDP by Item Code",
                "Navigate to the PDP for a given item code. This is useful for items that are not available via PLP.", () => NavigateToItemCode(),
                ContextCompat.GetDrawable(Application.Context, Resource.Drawable.firebase_icon)));
        }

        /// <summary>
        /// Adds a header and a refresh row, then either one row per collected event or a single
        /// message row explaining why the list is empty.
        /// </summary>
        private void AddBloomreachPixelTrackingLogItems()
        {
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.Divider, "Pixel Tracking Events", null));
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Press to Refresh",
                "Pressing here will reload all of the new events sent to bloomreach pixel tracking into the list.",
                () => RefreshAdapter(), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));

            // Queried on every refresh, so tapping Press to Refresh picks up events recorded since
            // the last build.
            var events = _eventCollectionService.CollectEvents();

            if (events.Count == 0)
            {
                // With no events, an empty tracking domain gets the unsupported-environment
                // message. Otherwise the section reports that nothing has been sent yet.
                if (string.IsNullOrEmpty(_clientSession.AppConfig.BloomReachPixelTrackDomain))
                {
                    DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, null,
                        "The Environment Used Doesnt Support Bloomreach Search Pixel Tracking.", () => { },
                        ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
                }
                else
                {
                    DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, null,
                        "No Bloomreach Pixel Tracking Events Have Been Sent.", () => { },
                        ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
                }
            }
            else
            {
                foreach (var item in events)
                {
                    // The body puts a line break after each ampersand so each query parameter sits
                    // on its own line. For example, "a=1&b=2" shows as "a=1&" and then "b=2",
                    // while the copy action copies the unmodified string.
                    DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, GetBloomreachEventTitle(item),
                        item.Replace("&", "&\n"),
                        (() =>
                        {
                            // The foreach variable is a fresh variable on each iteration, so every
                            // row's lambda copies its own event.
                            Clipboard.SetTextAsync(item).FireAndForget();
                            SendSuccessToast();
                        }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
                }
            }
        }

        /// <summary>
        /// Same layout as the pixel tracking section, but the events come from the realtime ingress
        /// service and the empty state has three cases.
        /// </summary>
        private void AddRealtimeGaEventTrackingLogItems()
        {
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.Divider, "Realtime Ingress Tracking Events", null));
            DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, "Press to Refresh",
                "Pressing here will reload all of the latest tracking events sent to the rt-ingress service into the list.",
                () => RefreshAdapter(), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));

            var events = _realtimeEventCollectionService.GetLatestEvents();

            if (events.Count == 0)
            {
                // The feature check runs first, so an inactive feature produces its message even
                // when the tracking domain is also empty.
                if (!_featureService.IsFeatureActive("realtimeingresseventtracking"))
                {
                    DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, null,
                        "The Realtime Ingress Tracking Feature Is Inactive.", () => { },
                        ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
                }
                else if (string.IsNullOrEmpty(_clientSession.AppConfig.BloomReachPixelTrackDomain))
                {
                    DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, null,
                        "The Environment Used Does Not Support Realtime Ingress Tracking Tracking.", () => { },
                        ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
                }
                else
                {
                    DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption, null,
                        "No Bloomreach Pixel Tracking Events Have Been Sent.", () => { },
                        ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
                }
            }
            else
            {
                foreach (var item in events)
                {
                    // Title and body both come from the event object. Copying uses the same
                    // ToString text that the row displays.
                    DebugMenuItems.Add(new DebugSettingsMenuItem(DebugItemType.DebugOption,
                        item.GetFormattedTitleText(),
                        item.ToString(),
                        (() =>
                        {
                            Clipboard.SetTextAsync(item.ToString()).FireAndForget();
                            SendSuccessToast();
                        }), ContextCompat.GetDrawable(Application.Context, Resource.Drawable.next_icon)));
                }
            }
        }

        /// <summary>
        /// Acts as a toggle: the first tap creates and registers an ID, the next one clears it.
        /// </summary>
        private void ShowEditTextFieldPopUp()
        {
            if (string.IsNullOrEmpty(debug_id))
            {
                // Format "n" gives 32 hex digits without hyphens, and the first 8 are kept, for
                // example "3f2a9c1b".
                debug_id = System.Guid.NewGuid().ToString("n").Substring(0, 8);
                // The same ID is sent to Firebase, Exponea and Prisatix, so one session can be
                // matched across all three.
                _analyticsService.SetFirebaseUserProperty("debug_id", debug_id);
                _exponeaTrackingService.SetDebugId(debug_id);
                _prisatix.IdentifyUser(debug_id);
                // The toast shows the generated ID so it can be noted without reopening the list.
                SendSuccessToast("Property Set as " + debug_id);
            }
            else
            {
                // Clearing only resets the Firebase property. The Exponea and Prisatix
                // identifiers keep the previous ID.
                debug_id = string.Empty;
                // The property is set to an empty string instead of being left unchanged.
                _analyticsService.SetFirebaseUserProperty("debug_id", debug_id);
                SendSuccessToast("Property Deleted");
            }
        }

        /// <summary>
        /// The dialog is prefilled from the provider, not the cached field. Empty input is ignored,
        /// so this dialog cannot clear the page ID.
        /// </summary>
        private void EditCmsHomepagePageId()
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            AlertDialog.Builder builder = new AlertDialog.Builder(_context);
            EditText editText = new EditText(_context) { Hint = "Page ID", Text = _appSettingsProvider.CMSHomepagePageId };
            builder.SetTitle("CMS Homepage");
            builder.SetMessage("Enter a Page ID for the Homepage");
            builder.SetView(editText);
            builder.SetPositiveButton("OK", delegate (object sender, DialogClickEventArgs args)
            {
                if (!string.IsNullOrEmpty(editText.Text))
                {
                    var editor = prefs.Edit();
                    // Edit() is null-checked before use. Commit writes the value to the default
                    // shared preferences synchronously before the cached field is updated.
                    editor?.PutString("cmsHomepagePageId", editText.Text);
                    editor?.Commit();
                    _cmsHomepagePageId = editText.Text;
                    // Rebuilds the list so the CMS Homepage row shows the entered ID.
                    RefreshAdapter();
                }
            });

            builder.SetNegativeButton("Cancel", delegate (object sender, DialogClickEventArgs args)
            {

            });

            builder.Show();
        }

        /// <summary>
        /// Same flow as the homepage editor, but it writes the "pdpPageId" key and updates the PDP
        /// banner row.
        /// </summary>
        private void EditBannerPageId()
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            AlertDialog.Builder builder = new AlertDialog.Builder(_context);
            EditText editText = new EditText(_context) { Hint = "Page ID", Text = _appSettingsProvider.PdpPageId };
            builder.SetTitle("Pdp Page Id");
            builder.SetMessage("Enter a Page ID for PDP Banners");
            builder.SetView(editText);
            builder.SetPositiveButton("OK", delegate (object sender, DialogClickEventArgs args)
            {
                if (!string.IsNullOrEmpty(editText.Text))
                {
                    var editor = prefs.Edit();
                    // Edit() is null-checked before use, and Commit writes the value to shared
                    // preferences synchronously.
                    editor?.PutString("pdpPageId", editText.Text);
                    editor?.Commit();
                    _pdpPageId = editText.Text;
                    RefreshAdapter();
                }
            });

            builder.SetNegativeButton("Cancel", delegate (object sender, DialogClickEventArgs args)
            {

            });

            builder.Show();
        }

        /// <summary>
        /// Does not navigate itself. It publishes the entered text as a DeepLinkMessage on the
        /// shared hub, and any subscribers handle it from there.
        /// </summary>
        private void EditDeepLinkUrl()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(_context);
            EditText editText = new EditText(_context) { Hint = "URL", Text = "https://www.shop.example/lingeriepass" };
            builder.SetTitle("Test Deep Link");
            builder.SetMessage("Provide a URL as a deep link");
            builder.SetView(editText);
            builder.SetPositiveButton("OK", delegate (object sender, DialogClickEventArgs args)
            {
                // Empty input sends nothing and shows no toast. The dialog still closes.
                if (!string.IsNullOrEmpty(editText.Text))
                {
                    _messengerHub.Publish(new DeepLinkMessage(editText.Text));
                    SendSuccessToast("Deep Link Sent - Close Debug");
                }
            });

            builder.SetNegativeButton("Cancel", delegate (object sender, DialogClickEventArgs args)
            {

            });

            builder.Show();
        }

        /// <summary>
        /// Publishes a product selection carrying the typed item number and an unknown source
        /// context. Any navigation is left to the message's subscribers.
        /// </summary>
        private void NavigateToItemCode()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(_context);
            EditText editText = new EditText(_context) { Hint = "Item Code", Text = "e0062s1" };
            builder.SetTitle("Navigate to PDP");
            builder.SetMessage("Enter a product item code to load PDP directly.");
            builder.SetView(editText);
            builder.SetPositiveButton("OK", delegate (object sender, DialogClickEventArgs args)
            {
                if (!string.IsNullOrEmpty(editText.Text))
                {
                    // PublishAsync is not awaited, so the toast appears without waiting for
                    // delivery to finish.
                    _messengerHub.PublishAsync(new ProductSelectedMessage(AlmeTix.Shared.Enumerations.SourceContextType.UnknownSource, itemNumber: editText.Text));
                    SendSuccessToast("Navigated - Close Debug");
                }
            });

            builder.SetNegativeButton("Cancel", delegate (object sender, DialogClickEventArgs args)
            {

            });

            builder.Show();
        }

        /// <summary>
        /// Copy actions call this without text and get the default copy message. Null or empty text
        /// falls back to that default.
        /// </summary>
        private void SendSuccessToast(string text = null)
        {
            Toast.MakeText(Application.Context, (!string.IsNullOrEmpty(text)) ? text : "Successfully Copied Text", ToastLength.Long).Show();
        }

        /// <summary>
        /// Reports zero rows when the list is null instead of throwing.
        /// </summary>
        public override int ItemCount => DebugMenuItems?.Count ?? 0;

        /// <summary>
        /// Every row, including dividers, inflates the same layout because viewType is ignored.
        /// Differences between item types are left to SettingsViewHolder.UpdateUI.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches item views itself.
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_debugsettingstoolitem, parent, false);

            return new SettingsViewHolder(v);
        }

        /// <summary>
        /// ElementAtOrDefault returns null for an out-of-range position, so UpdateUI can receive
        /// null. A holder of any other type is skipped by the as-cast.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as SettingsViewHolder)?.UpdateUI(DebugMenuItems?.ElementAtOrDefault(position));
        }

        /// <summary>
        /// Rules are checked in priority order: a conversion flag wins over an add-to-bag marker,
        /// which wins over a ptype parameter. Anything else gets the generic title. For example,
        /// "x?ptype=product&amp;q=1" gives "Page: product".
        /// </summary>
        public string GetBloomreachEventTitle(string url)
        {
            if (url.Contains("is_conversion=1"))
            {
                return "Page: Conversion";
            }
            else if (url.Contains("click-add"))
            {
                return "Event: Add to Bag";
            }
            else if (url.Contains("ptype="))
            {
                // Keeps only the text after the first "ptype=", so "a=1&ptype=home&b=2" becomes
                // "home&b=2".
                url = url.Substring(url.IndexOf("ptype=") + "ptype=".Length);
                // Cuts at the next ampersand, turning "home&b=2" into "home". With no ampersand,
                // as in "ptype=home" at the end of the URL, the remainder is used whole.
                if (url.Contains("&")) url = url.Substring(0, url.IndexOf("&"));
                return "Page: " + url;
            }
            return "Tracked Event";
        }
    }
}
