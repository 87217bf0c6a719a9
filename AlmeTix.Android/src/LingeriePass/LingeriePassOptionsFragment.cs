/*
 * Drives a form where the user picks band and cup sizes from two spinners, picks lifestyles in a
 * multiselect fragment that slides in, and can apply a promo code. OnCreateView binds the widgets,
 * wires click and text listeners and applies styles, then starts an async load that ends in
 * PopulateViews filling the spinners from LingeriePassConfigResponse. Each spinner change writes
 * the size into the view model, and the continue button then follows IsContinueButtonEnabled.
 * Continue publishes a recommendation message on the messenger hub, the terms link publishes a
 * help message, and Apply runs ProcessEpin, which shows a coloured result line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Multiselect;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.Views;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.LingeriePass.Analytics;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using AndroidViewGroup = Android.Views.ViewGroup;

namespace AlmeTix.Android.LingeriePass
{
    /// <summary>
    /// Acts as its own click listener, so one OnClick serves the continue, lifestyle and apply
    /// buttons by telling them apart by view id.
    /// </summary>
    public class LingeriePassOptionsFragment : BaseTPFragment<LingeriePassDetailsViewModel>, View.IOnClickListener
    {
        private ImageView _optionsHeaderImage;
        private TextView _bandSizeHeaderText;
        private Spinner _bandSizeSpinner;
        private TextView _cupSizeHeaderText;
        private Spinner _cupSizeSpinner;
        private TextView _lifestyleHeaderText;
        private TextView _lifestyleSelectionText;
        private TextView _epinTermsText;
        private TextView _epinResponseText;
        private EditText _epinCodeEditText;
        private Button _lifestyleSelections;
        private Button _continueButton;
        private Button _epinApplyButton;

        private readonly ITranslationProvider _translationProvider;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator;
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator;
        private readonly IFragmentProvider _fragmentProvider;
        /// <summary>
        /// Resolved from the service locator, not the constructor; ProcessEpin uses it for the
        /// result text colours.
        /// </summary>
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        
        /// <summary>
        /// Character offsets into the terms text that bound the clickable span set in ApplyStyles;
        /// they must lie within the text's length, or SetSpan throws.
        /// </summary>
        private readonly int TermsStartInt = 48;
        private readonly int TermsEndInt = 66;

        public LingeriePassOptionsFragment(ITranslationProvider translationProvider, ITinyMessengerHub messengerHub,
            IAndroidLabelStyleApplicator labelStyleApplicator, IAndroidButtonStyleApplicator buttonStyleApplicator,
            IFragmentProvider fragmentProvider)
        {
            _translationProvider = translationProvider;
            _messengerHub = messengerHub;
            _labelStyleApplicator = labelStyleApplicator;
            _buttonStyleApplicator = buttonStyleApplicator;
            _fragmentProvider = fragmentProvider;
        }

        protected override int LayoutResource => Resource.Layout.lingerie_passport_options;
        /// <summary>
        /// Assigned by the host; OnResume invokes it with the page title without a null check, so
        /// it must be set before the fragment resumes.
        /// </summary>
        public Action<string> UpdateLingeriePassToolBarAndMegaNav { get; set; }

        public override View OnCreateView(LayoutInflater inflater, AndroidViewGroup container,
            Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            Activity?.Window?.SetSoftInputMode(SoftInput.MaskAdjust);

            // If the base class inflates nothing, an empty view is returned so the FindViewById
            // calls below never run on null.
            if (view == null)
            {
                return new View(Context);
            }

            _optionsHeaderImage = view.FindViewById<ImageView>(Resource.Id.lingeriePassportOptionsBannerImage);
            _bandSizeHeaderText = view.FindViewById<TextView>(Resource.Id.lingeriePassportOptionsBandSizeTitle);
            _bandSizeSpinner = view.FindViewById<Spinner>(Resource.Id.lingeriePassportOptionsBandSizeSelector);
            _cupSizeHeaderText = view.FindViewById<TextView>(Resource.Id.lingeriePassportOptionsCupSizeTitle);
            _cupSizeSpinner = view.FindViewById<Spinner>(Resource.Id.lingeriePassportOptionsCupSizeSelector);
            _lifestyleHeaderText = view.FindViewById<TextView>(Resource.Id.lingeriePassportOptionsLifestyleTitle);
            _lifestyleSelectionText =
                view.FindViewById<TextView>(Resource.Id.lingeriePassportOptionsLifestyleSizeSelectorText);
            _lifestyleSelections = view.FindViewById<Button>(Resource.Id.lingeriePassportOptionsLifestyleSizeSelector);
            _continueButton = view.FindViewById<Button>(Resource.Id.lingeriePassportOptionsSubmitOptionsButton);
            _epinTermsText = view.FindViewById<TextView>(Resource.Id.lingeriePassportEpinTermsText);
            _epinResponseText = view.FindViewById<TextView>(Resource.Id.lingeriePassportEpinResponseText);
            _epinCodeEditText = view.FindViewById<EditText>(Resource.Id.lingeriePassportOptionsEpinCode);
            _epinApplyButton = view.FindViewById<Button>(Resource.Id.lingeriePassportOptionsEpinApplyButton);
            // Both buttons start disabled: Apply is enabled by the text-changed handler, and
            // Continue by UpdateContinueButton.
            _continueButton.Enabled = false;
            _epinApplyButton.Enabled = false;
            
            _continueButton?.SetOnClickListener(this);
            _lifestyleSelections?.SetOnClickListener(this);
            _epinApplyButton?.SetOnClickListener(this);
            // Unsubscribing before subscribing keeps a single handler if OnCreateView runs again
            // on the same instance.
            _epinCodeEditText.TextChanged -= EpinCodeEditText_TextChanged;
            _epinCodeEditText.TextChanged += EpinCodeEditText_TextChanged;
            
            // ApplyStyles reads banner URLs from LingeriePassConfigResponse, so whatever the view
            // model holds after this call decides the banner shown.
            ViewModel?.InitializeWithLaunchDarklyConfig();
            ApplyStyles();
            // Loads selections and details without blocking; PopulateViews then runs on the UI
            // thread once both have finished.
            LoadAndPopulateViewsAsync().FireAndForget();

            
            return view;
        }

        /// <summary>
        /// Selections are awaited before details, one after the other, so PopulateViews sees the
        /// saved BandSize and CupSize when it matches them against the spinner lists.
        /// </summary>
        private async Task LoadAndPopulateViewsAsync()
        {
            await ViewModel?.LoadBraPassportSelectionsAsync()!;
            await ViewModel?.InitializeLingeriePassDetailsAsync()!;
            PopulateViews();
        }

        /// <summary>
        /// Apply is enabled only while the field holds text, and its background drawable is swapped
        /// to match; any earlier response is hidden so it never sits next to an edited code.
        /// </summary>
        private void EpinCodeEditText_TextChanged(object? sender, TextChangedEventArgs e)
        {
            _epinApplyButton.Enabled = !string.IsNullOrEmpty(e?.Text?.ToString());
            if (_epinApplyButton.Enabled)
            {
                _epinApplyButton.SetBackgroundResource(Resource.Drawable.right_rounded_button);
            }
            else
            {
                _epinApplyButton.SetBackgroundResource(Resource.Drawable.right_rounded_button_disabled);
            }
            _epinResponseText.Visibility = ViewStates.Gone;
        }

        private void ApplyStyles()
        {
            // Phones use the phone banner; other devices choose the portrait or landscape banner
            // by the current orientation. A missing URL becomes "", which yields a null bitmap and
            // so no image.
            if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                _optionsHeaderImage?.SetImageBitmap(
                    GetImageBitmapFromUrl(ViewModel?.LingeriePassConfigResponse?.PhoneBannerUrl ?? ""));
            }
            else
            {
                if (Context?.Resources?.Configuration?.Orientation == global::Android.Content.Res.Orientation.Portrait)
                {
                    _optionsHeaderImage?.SetImageBitmap(
                        GetImageBitmapFromUrl(ViewModel?.LingeriePassConfigResponse?.PadPortraitBannerUrl ?? ""));   
                }
                else
                {
                    _optionsHeaderImage?.SetImageBitmap(
                        GetImageBitmapFromUrl(ViewModel?.LingeriePassConfigResponse?.PadLandscapeBannerUrl ?? ""));      
                }
            }

            _labelStyleApplicator.ApplyStyle(_bandSizeHeaderText, "LingeriePassDetailLabel");
            _labelStyleApplicator.ApplyStyle(_cupSizeHeaderText, "LingeriePassDetailLabel");
            _labelStyleApplicator.ApplyStyle(_lifestyleHeaderText, "LingeriePassDetailLabel");
            _labelStyleApplicator.ApplyStyle(_lifestyleSelectionText, "LingeriePassDetailLabel");

            // A ClickableSpan only receives taps when the TextView has LinkMovementMethod set.
            _epinTermsText.MovementMethod = LinkMovementMethod.Instance;
            // The text is rewrapped as a spannable so the terms range can call TermsSpanClicked;
            // InclusiveInclusive lets the span grow if text is inserted at either edge.
            var epinTermsTextSpannable = new SpannableString(_epinTermsText.Text);
            var termsSpanClickHandler = new CustomClickableSpan(TermsSpanClicked);
            epinTermsTextSpannable.SetSpan(termsSpanClickHandler, TermsStartInt, TermsEndInt,
                SpanTypes.InclusiveInclusive);
            _epinTermsText.SetText(epinTermsTextSpannable, TextView.BufferType.Spannable);

            // Sets the continue button's style and state before the async load has filled
            // anything.
            UpdateContinueButton();
        }

        private void PopulateViews()
        {
            // If no config has loaded, the spinners get no adapter, but prompts, button text,
            // handlers and lifestyle text are still set below.
            if(ViewModel?.LingeriePassConfigResponse != null)
            {
                var availableBandSizes = new List<string>(ViewModel.LingeriePassConfigResponse.BandSizes ?? new List<string>());
                var availableCupSizes = new List<string>(ViewModel.LingeriePassConfigResponse.CupSizes ?? new List<string>());
                // The placeholder at index 0 shifts every config entry up by one. For example,
                // BandSizes ["32","34"] becomes ["Choose Band Size","32","34"], so spinner
                // position p maps back to config index p-1.
                availableBandSizes.Insert(0, _translationProvider.Translate("Choose Band Size"));
                availableCupSizes.Insert(0, _translationProvider.Translate("Choose Cup Size"));
                var bandSizeArrayAdapter = new ArrayAdapter(Context, Resource.Layout.support_simple_spinner_dropdown_item, availableBandSizes);
                var cupSizeArrayAdapter = new ArrayAdapter(Context, Resource.Layout.support_simple_spinner_dropdown_item, availableCupSizes);
                _bandSizeSpinner.Adapter = bandSizeArrayAdapter;
                _cupSizeSpinner.Adapter = cupSizeArrayAdapter;
                // Case-insensitive lookup of the saved size; FindIndex gives -1 when nothing
                // matches. Saved "34" in the example above gives 2.
                ViewModel.SelectedBandSizeIndex =
                    availableBandSizes.FindIndex(x => string.Equals(x, ViewModel.BandSize,
                        StringComparison.OrdinalIgnoreCase));
                ViewModel.SelectedCupSizeIndex =
                    availableCupSizes.FindIndex(
                        x => string.Equals(x, ViewModel.CupSize, StringComparison.OrdinalIgnoreCase));

                // Values above 0 are real sizes; -1 (no match) and 0 (the placeholder) both select
                // the placeholder.
                if (ViewModel.SelectedBandSizeIndex > 0)
                    _bandSizeSpinner.SetSelection(ViewModel.SelectedBandSizeIndex);
                else
                    _bandSizeSpinner.SetSelection(0);
                if (ViewModel.SelectedCupSizeIndex > 0)
                    _cupSizeSpinner.SetSelection(ViewModel.SelectedCupSizeIndex);
                else
                    _cupSizeSpinner.SetSelection(0);
            }

            _bandSizeSpinner.Prompt = _translationProvider.Translate("Choose Band Size");
            _cupSizeSpinner.Prompt = _translationProvider.Translate("Choose Cup Size");
            _continueButton.Text = _translationProvider.Translate("Continue");
            // Handlers are attached only after the initial SetSelection calls.
            _bandSizeSpinner.ItemSelected += spinnerItemSelected;
            _cupSizeSpinner.ItemSelected += spinnerItemSelected;

            SetLifestylesText();
        }

        /// <summary>
        /// Has the view model rebuild Lifestyles, then shows it, or a fixed "Choose My Lifestyle"
        /// prompt when it is null or empty.
        /// </summary>
        public void SetLifestylesText()
        {
            ViewModel?.SetLifestyles();
            _lifestyleSelectionText.Text = !string.IsNullOrEmpty(ViewModel?.Lifestyles) ? ViewModel?.Lifestyles : "Choose My Lifestyle";
        }

        /// <summary>
        /// One handler serves both spinners, told apart by the parent's id. Position 0 clears the
        /// size to ""; any other position p reads config index p-1 and sends a tracking event. For
        /// example, position 2 with BandSizes ["32","34"] stores "34".
        /// </summary>
        private void spinnerItemSelected(object? sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (e?.Parent?.Id == Resource.Id.lingeriePassportOptionsBandSizeSelector)
            {
                ViewModel.SelectedBandSizeIndex = e.Position;
                if (e.Position != 0)
                {
                    ViewModel.BandSize = ViewModel?.LingeriePassConfigResponse?.BandSizes[e.Position - 1];
                    ViewModel.BandSizeSelectedTracking(ViewModel.BandSize);
                }
                else
                {
                    ViewModel.BandSize = "";
                }
            }
            else if (e?.Parent?.Id == Resource.Id.lingeriePassportOptionsCupSizeSelector)
            {
                ViewModel.SelectedCupSizeIndex = e.Position;
                if (e.Position != 0)
                {
                    ViewModel.CupSize = ViewModel?.LingeriePassConfigResponse?.CupSizes[e.Position - 1];
                    ViewModel.CupSizeSelectedTracking(ViewModel.CupSize);
                }
                else
                {
                    ViewModel.CupSize = "";
                }
            }

            // Every change re-evaluates Continue, so clearing either size back to the placeholder
            // can disable it again.
            UpdateContinueButton();
        }

        /// <summary>
        /// The named style and the Enabled flag are always switched together, so the button never
        /// looks enabled while it is disabled.
        /// </summary>
        private void UpdateContinueButton()
        {
            if (ViewModel?.IsContinueButtonEnabled ?? false)
            {
                _buttonStyleApplicator.ApplyStyle(_continueButton, "LingeriePassConfirmButton");
                _continueButton.Enabled = true;
            }
            else
            {
                _buttonStyleApplicator.ApplyStyle(_continueButton, "LingeriePassConfirmButtonDisabled");
                _continueButton.Enabled = false;
            }
        }

        /// <summary>
        /// Asks a listener on the hub to open the terms-and-conditions help topic; the publish is
        /// not awaited.
        /// </summary>
        private void TermsSpanClicked()
        {
            _messengerHub.PublishAsync(new HelpMessage("terms-and-conditions"));
        }

        public void OnClick(View? view)
        {
            if (ViewModel != null)
            {
                // Only the submit branch checks ViewModel for null; the lifestyle and apply
                // branches run without that check.
                if (view?.Id == Resource.Id.lingeriePassportOptionsSubmitOptionsButton)
                {
                    // Lifestyles is rebuilt first so the message carries the current text. Only
                    // lifestyles with Selected set are sent, and IsResultPageInBackStack is always
                    // true here.
                    ViewModel.SetLifestyles();
                    ViewModel.SaveLingeriePassSelections();
                    var resultMessage = new LingeriePassRecommendationMessage()
                    {
                        BandSize = ViewModel.BandSize ?? "", CupSize = ViewModel.CupSize ?? "", Lifestyles = ViewModel.Lifestyles ?? "",
                        LingeriePassLifestyles =
                            ViewModel.VisibleLingeriePassLifestyles.Where(x => x.Selected).ToList(),
                        IsResultPageInBackStack = true
                    };
                    // Disabling Continue stops a second publish from repeated taps; OnResume
                    // re-evaluates it through UpdateContinueButton.
                    _continueButton.Enabled = false;
                    _messengerHub.PublishAsync(resultMessage);
                }
            }

            if (view?.Id == Resource.Id.lingeriePassportOptionsLifestyleSizeSelector)
            {
                // The multiselect fragment gets UpdateLifestyle as its callback and the view
                // model's own lifestyle list. It replaces whatever is in the multiselect
                // container, sliding in from the bottom under the tag "Multiselect".
                if (_fragmentProvider.TryCreateFragment<MultiselectViewModel>(Context, out var fragment))
                {
                    if (fragment is MultiselectFragment multiselect)
                    {
                        multiselect.UpdateLifestylesList = UpdateLifestyle;
                        multiselect.LingeriePassLifestyles = ViewModel?.VisibleLingeriePassLifestyles;
                        var transaction = ParentFragmentManager.BeginTransaction();
                        transaction?.SetCustomAnimations(Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_slide_out_bottom);
                        transaction?.Replace(Resource.Id.lingeriePassportOptionsMultiselectLayout, multiselect, "Multiselect");
                        transaction?.Commit();
                    }
                }
            }

            if (view?.Id == Resource.Id.lingeriePassportOptionsEpinApplyButton)
            {
                // Runs the promo code request without blocking the click; its result updates the
                // response text later.
                ProcessEpin().FireAndForget();
            }
        }
        
        /// <summary>
        /// Hides the old result, then sends the field's text to the view model. "Applied" (any
        /// case) shows the view model's success message in the success colour. Any other non-empty
        /// reply is shown as the error text itself. A null or empty reply shows a generic error in
        /// the light error colour. Analytics records success only in the first case, and the result
        /// line is made visible at the end in every case.
        /// </summary>
        private async Task ProcessEpin()
        {
            _epinResponseText.Visibility = ViewStates.Gone;
            var promoCode = _epinCodeEditText?.Text;             
            var result = await ViewModel.ApplyPromoCodeAsync(promoCode);
            if (!string.IsNullOrEmpty(result))
            {
                if (string.Equals(result, "Applied", StringComparison.OrdinalIgnoreCase))
                {
                    _epinResponseText.Text = ViewModel.ApplyCodeSuccessfulMessage;
                    _epinResponseText.SetTextColor(_colorResources.SuccessMainColor.ToAndroid());
                    _analyticsService!.TrackPromoCodeEntry(promoCode, true);
                }
                else
                {
                    _epinResponseText.Text = result;
                    _epinResponseText.SetTextColor(_colorResources.ErrorMainColor.ToAndroid());
                    _analyticsService!.TrackPromoCodeEntry(promoCode, false);
                }
            }
            else
            {
                _epinResponseText.Text = "An error has occurred";
                _epinResponseText.SetTextColor(_colorResources.ErrorLightColor.ToAndroid());
                _analyticsService!.TrackPromoCodeEntry(promoCode, false);
            }
            
            _epinResponseText.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Copies each returned Selected flag onto the view model's lifestyle with the same Title.
        /// It then refreshes the label and tracks the displayed text, which may be the placeholder
        /// prompt.
        /// </summary>
        private void UpdateLifestyle(List<LingeriePassLifestyle> lifestyles)
        {
            if (ViewModel?.VisibleLingeriePassLifestyles != null)
            {
                foreach (var lifestyle in lifestyles)
                {
                    ViewModel.VisibleLingeriePassLifestyles
                        .Find(x => x.Title == lifestyle.Title).Selected = lifestyle.Selected;
                }
                SetLifestylesText();
                ViewModel.LifestylesSelectedTracking(_lifestyleSelectionText?.Text ?? "N/A");
            }
        }

        /// <summary>
        /// Returns null at once for an empty URL. Otherwise it downloads and decodes on a pool
        /// thread, but Wait() holds the caller until decoding ends. Failures, which Wait wraps in
        /// an AggregateException, are written to the console, and null is returned.
        /// </summary>
        static Bitmap GetImageBitmapFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            try
            {
                Bitmap image = null;
                Task.Run(() =>
                {
                    var imageStream = new Java.Net.URL(url)?.OpenConnection()?.InputStream;
                    image = BitmapFactory.DecodeStream(imageStream);
                }).Wait();

                return image;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Re-evaluates Continue on return, which re-enables it after a submit if the selections
        /// are still valid, then hands the page title to the host.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            UpdateContinueButton();
            UpdateLingeriePassToolBarAndMegaNav.Invoke(ViewModel.PageTitle);
        }
    }
}
