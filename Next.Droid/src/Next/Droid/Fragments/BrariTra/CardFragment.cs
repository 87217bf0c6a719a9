/*
 * Runs the BrariTra card screen. When the view is created it finds and styles its views, then
 * picks one of three states from the view model's details and the session: an unavailable panel,
 * an insufficient-credit panel, or the card with its fields and QR code. While resumed, it locks
 * the activity to portrait, redraws the QR code and listens to session property changes, so that
 * replaced account details refill the card fields. Pausing removes that listener and, unless the
 * parent is a PinFragment, frees rotation again. Error-text clicks repeat the tests SetUpUI used
 * to decide between the dialer and the payment page.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Com.Prisatix.Android.Agent;
using Java.Lang;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.BrariTra;
using Next.Droid.Helpers;
using Next.Droid.Platform.Services;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TelmeZo.ViewModels.Braritra;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Messages;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.BrariTra
{
    /// <summary>
    /// Shows the BrariTra card rotated to landscape with a QR code. When the card is unavailable or
    /// expired, or the credit is zero, it switches to an error panel with a dial or payment link.
    /// </summary>
    public class CardFragment : BaseViewModelFragment<BrariTraCardViewModel>, View.IOnClickListener
    {
        #region Declarations

        /// <summary>
        /// These services are resolved from the container when the fragment object is built, so
        /// every one of them must be registered before any CardFragment is created.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IFontProvider _fontProvider = Ioc.Default.GetRequiredService<IFontProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IPixelDipConverterProvider _pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        ConstraintLayout rootCardConstrainLayout;
        View closeButtonContainer;
        ImageView closeButton;
        ImageView logoImageView;
        TextView toolbarTitle;
        ConstraintLayout _errorCardContainer;
        ConstraintLayout cardConstraintLayout;
        TextView _customerNametextView;
        TextView _validFromValueTextView;
        TextView _expiresEndValueTextView;
        TextView _cardNumberValueTextView;
        TextView _issueNumberTextView;
        TextView _availableCreditValueTextView;
        ImageView qrImageView;
        TextView errorTitle, errorText, errorTextExtra;
        ImageView imageView3;
        ImageView imageView11;
        ImageView imageView12;
        View _seprator;
        TextView _availableCreditHeaderTextView;
        TextView _validFromHeaderTextView;
        TextView _expiresEndHeaderTextView;
        TextView _cardNumberHeaderTextView;
        /// <summary>
        /// Holds the parsed expiry. It stays null when parsing fails, and then the expiry test in
        /// SetUpUI and in OnClick counts as false.
        /// </summary>
        DateTime? cardExpiredDate;

        /// <summary>
        /// When true and the details have no card number yet, SetUpUI adds a loading spinner over
        /// the card area.
        /// </summary>
        public bool CachedMode = false;
        /// <summary>
        /// When true, the close button uses plain back navigation, and the feature-flag check is
        /// skipped.
        /// </summary>
        public bool ContingencyEnabled;
        /// <summary>
        /// Gives card_fragment as the layout resource for this fragment.
        /// </summary>
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.card_fragment;
            }
        }
        #endregion

        #region constructor
        public CardFragment() : base()
        {

        }
        /// <summary>
        /// This is the constructor signature the Xamarin.Android runtime uses for a Java handle.
        /// The handle arguments are not forwarded, so it builds the same way as the default
        /// constructor.
        /// </summary>
        public CardFragment(IntPtr intPtr, Android.Runtime.JniHandleOwnership jniHandleOwnership) : base()
        {
        }
        #endregion
        #region overrided Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // FindViewsById must run before SetUpUI, because SetUpUI and every method it calls use
            // the view fields filled here.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            FindViewsById(view);
            SetUpUI();
            // SetUpUI, and so the choice of card or error state, runs only here. A resumed
            // fragment keeps the state chosen when its view was created.
            ClientSession.Current.IsPinRequired = false;
            HidePrimaryNavigation = true;
            return view;
        }
        public override void OnResume()
        {
            base.OnResume();
            // The QR code is drawn again on every resume, so it follows any QRString change made
            // while the fragment was paused.
            GetQRCode();
            // The card is turned sideways in SetUpUI, so the screen itself stays locked in
            // portrait while the fragment is showing.
            Activity.RequestedOrientation = ScreenOrientation.Locked;
            Activity.RequestedOrientation = ScreenOrientation.Portrait;
            // The handler is added on every resume and removed in OnPause. Without that removal, a
            // second resume would run UpdateCardUIDetails twice for each change.
            ClientSession.Current.PropertyChanged += new PropertyChangedEventHandler(BraritradetailsUpdated);
        }
        public override void OnPause()
        {
            base.OnPause();
            // Removing a new delegate instance works because C# delegates compare equal when their
            // target and method match.
            ClientSession.Current.PropertyChanged -= new PropertyChangedEventHandler(BraritradetailsUpdated);
            // Inside a PinFragment parent the portrait lock is kept. Any other host gets full
            // sensor and user rotation back.
            if (!(ParentFragment is PinFragment))
            {
                Activity.RequestedOrientation = ScreenOrientation.FullUser;
            }
        }
        #endregion
        #region Private methods
        void FindViewsById(View view)
        {
            rootCardConstrainLayout = view.FindViewById<ConstraintLayout>(Resource.Id.rootCardConstrainLayout);
            closeButtonContainer = view.FindViewById<View>(Resource.Id.closeButtonContainer);
            closeButton = view.FindViewById<ImageView>(Resource.Id.closeButton);
            logoImageView = view.FindViewById<ImageView>(Resource.Id.logoImageView);
            toolbarTitle = view.FindViewById<TextView>(Resource.Id.toolbarTitle);
            cardConstraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.cardConstraintLayout);
            _customerNametextView = view.FindViewById<TextView>(Resource.Id.customerNametextView);
            _validFromValueTextView = view.FindViewById<TextView>(Resource.Id.validFromValueTextView);
            _expiresEndValueTextView = view.FindViewById<TextView>(Resource.Id.expiresEndValueTextView);
            _cardNumberValueTextView = view.FindViewById<TextView>(Resource.Id.cardNumberValueTextView);
            _issueNumberTextView = view.FindViewById<TextView>(Resource.Id.issueNumberTextView);
            qrImageView = view.FindViewById<ImageView>(Resource.Id.qrImageView);
            errorTitle = view.FindViewById<TextView>(Resource.Id.errorTitle);
            errorText = view.FindViewById<TextView>(Resource.Id.errorText);
            errorTextExtra = view.FindViewById<TextView>(Resource.Id.errorTextExtra);
            imageView3 = view.FindViewById<ImageView>(Resource.Id.imageView3);
            imageView11 = view.FindViewById<ImageView>(Resource.Id.imageView11);
            imageView12 = view.FindViewById<ImageView>(Resource.Id.imageView12);
            _validFromHeaderTextView = view.FindViewById<TextView>(Resource.Id.validFromHeaderTextView);
            _expiresEndHeaderTextView = view.FindViewById<TextView>(Resource.Id.expiresEndHeaderTextView);
            _cardNumberHeaderTextView = view.FindViewById<TextView>(Resource.Id.cardNumberHeaderTextView);
            _availableCreditHeaderTextView = view.FindViewById<TextView>(Resource.Id.availableCreditHeaderTextView);
            _availableCreditValueTextView = view.FindViewById<TextView>(Resource.Id.availableCreditValueTextView);
            _errorCardContainer = view.FindViewById<ConstraintLayout>(Resource.Id.errorCardContainer);
            _seprator = view.FindViewById<View>(Resource.Id.seprator);

            // imageView12 is not touched by ToggleCardElements or ToggleErrorElements, so only the
            // layout sets its visibility. Its colour is set here, once.
            imageView12.SetBackgroundColor(_colorResources.ErrorMainColor.ToAndroid());
        }

        void ApplyStyling()
        {
            var valueFont = _fontProvider.GetFont(ValvaVexFontWeight.Medium);
            // valueStyle and issueNumberNameStyle use the same weight, size and colour (medium,
            // 16, primary text). Changing one does not change the other.
            var valueStyle = new LabelControlStyle(valueFont, 16.0f, textColor: _colorResources.TextPrimaryColor);

            var valueHeaderFont = _fontProvider.GetFont(ValvaVexFontWeight.Regular);
            var valueHeaderStyle = new LabelControlStyle(valueHeaderFont, 12.0f, textColor: _colorResources.TextSecondaryColor);

            var issueNumberNameFont = _fontProvider.GetFont(ValvaVexFontWeight.Medium);
            var issueNumberNameStyle = new LabelControlStyle(issueNumberNameFont, 16.0f, textColor: _colorResources.TextPrimaryColor);

            _labelStyleApplicator.ApplyStyle(_customerNametextView, valueStyle);
            _labelStyleApplicator.ApplyStyle(_issueNumberTextView, valueStyle);

            _labelStyleApplicator.ApplyStyle(_validFromHeaderTextView, valueHeaderStyle);
            _labelStyleApplicator.ApplyStyle(_expiresEndHeaderTextView, valueHeaderStyle);
            _labelStyleApplicator.ApplyStyle(_cardNumberHeaderTextView, valueHeaderStyle);

            _labelStyleApplicator.ApplyStyle(_validFromValueTextView, issueNumberNameStyle);
            _labelStyleApplicator.ApplyStyle(_expiresEndValueTextView, issueNumberNameStyle);
            _labelStyleApplicator.ApplyStyle(_cardNumberValueTextView, issueNumberNameStyle);
            _labelStyleApplicator.ApplyStyle(_availableCreditHeaderTextView, issueNumberNameStyle);
            _labelStyleApplicator.ApplyStyle(_availableCreditValueTextView, issueNumberNameStyle);

            // The three error labels are styled even when the card state is shown, so they are
            // ready if the layout makes them visible.
            _labelStyleApplicator.ApplyStyle(errorTitle, new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Medium), 15.0f, textColor: _colorResources.TextPrimaryColor));
            _labelStyleApplicator.ApplyStyle(errorText, new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14.0f, textColor: _colorResources.TextPrimaryColor));
            _labelStyleApplicator.ApplyStyle(errorTextExtra, new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14.0f, textColor: _colorResources.TextPrimaryColor));

            _labelStyleApplicator.ApplyStyle(toolbarTitle, new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14.0f));

            // The error container and the divider get their colours here, not in the layout, so
            // they follow the colour resources.
            _errorCardContainer.SetBackgroundColor(_colorResources.ErrorBackgroundColor.ToAndroid());
            _seprator.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
        }

        void SetUpUI()
        {
            ApplyStyling();
            // The close area is the only view that gets this listener in every state. errorText
            // gets it only in the error branches.
            closeButtonContainer.SetOnClickListener(this);

            try
            {
                // "MM/yy" parses to midnight on the first day of that month. An empty or malformed
                // expiry throws a FormatException, which is caught below, and cardExpiredDate
                // stays null.
                cardExpiredDate = DateTime.ParseExact(ViewModel?.BrariTraDetails?.ExpiryDate ?? string.Empty, "MM/yy", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                _loggingProvider.TrackError(GetType()?.Name, ex.Message, ex, nameof(SetUpUI));
            }

            // A null cardExpiredDate makes the `<` comparison false, so an unparsable expiry never
            // shows this error on its own. When ViewModel or BrariTraDetails is null,
            // `IsDirectoryCard == false` is also false, so this branch needs a non-directory card
            // with no session card number, or a parsed past expiry.
            if ((ViewModel?.BrariTraDetails?.IsDirectoryCard == false && string.IsNullOrEmpty(ClientSession.Current.BrariTraAccountDetails.CardNumber))
                || cardExpiredDate < DateTime.Now)
            {
                // Both error branches write the same text into the toolbar title and the error
                // title, and ToggleErrorElements makes the toolbar title visible.
                toolbarTitle.Text = toolbarTitle.Text = "Card Unavailable";
                errorTitle.Text = "Card Unavailable";
                SetErrorCardConstraints();
                // The "^^" delimiter passed here matches the markers in Text. The helper gets the
                // text, the delimiter, a 14 dp size, the regular font path and the underline flag.
                TextViewHelpers.SetCustomFontforSubString(errorText, "^^", new FontPropertiesObject
                {
                    Text = "Sorry we can’t show your card right now. Please call our Customer Services team on ^^020 7946 0000*^^ for more information.",
                    Context = Context as Activity,
                    Underline = true,
                    FontSizeDP = 14,
                    FontName = _fontProvider.GetFont(ValvaVexFontWeight.Regular).FontPath
                });
                // A tap here goes to OnClick, which checks this same condition again before
                // opening the dialer. Offline, that handler does nothing even though the listener
                // is set.
                errorText.SetOnClickListener(this);
                // The extra line stays visible in this branch because nothing here sets its
                // visibility.
                errorTextExtra.Text = "* For call charges contact your service provider.";
            }
            else if (ViewModel?.BrariTraDetails?.AvailableCredit == 0)
            {
                toolbarTitle.Text = toolbarTitle.Text = "Insufficient Credit";
                errorTitle.Text = "Insufficient Credit Available";
                SetErrorCardConstraints();
                // The link text is styled and clickable only when the session is connected.
                // Offline, the message is plain text with no listener.
                if (ClientSession.Current?.IsConnected ?? false)
                {
                    TextViewHelpers.SetCustomFontforSubString(errorText, "^^", new FontPropertiesObject
                    {
                        Text = "You have insufficient credit available on your account. Please ^^make a payment^^ towards your braritra balance.",
                        Context = Context as Activity,
                        Underline = true,
                        FontSizeDP = 14,
                        FontName = _fontProvider.GetFont(ValvaVexFontWeight.Regular).FontPath
                    });
                    errorText.SetOnClickListener(this);
                }
                else
                {
                    errorText.Text = "You have insufficient credit available on your account. Please make a payment towards your braritra balance.";
                }
                errorTextExtra.Text = string.Empty;
                // Gone removes the extra line from the layout, so the space below the error text
                // closes up.
                errorTextExtra.Visibility = ViewStates.Gone;
            }
            else
            {
                ToggleCardElements(ViewStates.Visible);
                // The 90-degree rotation with a 1.15 scale turns the card sideways on the
                // portrait-locked screen. The error branches never set Rotation, so their card
                // container stays upright.
                cardConstraintLayout.Rotation = 90;
                cardConstraintLayout.ScaleX = 1.15f;
                cardConstraintLayout.ScaleY = 1.15f;

                // In cached mode with no card number yet, a spinner fills the space between the
                // logo and the credit value until details arrive through BraritradetailsUpdated.
                if (string.IsNullOrEmpty(ViewModel?.BrariTraDetails?.CardNumber) && CachedMode)
                {
                    Helpers.ViewExtensions.AddNextLoadingSpinnerWithCustomConstrains(rootCardConstrainLayout, rootCardConstrainLayout, (int)ConstraintSet.Start, logoImageView, (int)ConstraintSet.Bottom,
                    rootCardConstrainLayout, (int)ConstraintSet.End, _availableCreditValueTextView, (int)ConstraintSet.Top, Platform.Enumerations.NextLoadingSpinnerType.Default, false);
                }
                // The fields are filled even when the spinner is added. With empty details they
                // show empty text, "Issue " and the £0.00 fallback.
                UpdateCardUIDetails();
            }
        }

        void SetErrorCardConstraints()
        {
            // Cloning copies the root layout's existing constraints, so ApplyTo changes only the
            // connections set below and keeps every other constraint.
            var constraints = new ConstraintSet();
            constraints.Clone(rootCardConstrainLayout);

            // set align left and right borders of the card to the root container
            constraints.Connect(cardConstraintLayout.Id, (int)ConstraintSet.Start, rootCardConstrainLayout.Id, (int)ConstraintSet.Start, _pixelDipConverterProvider.GetPixelFromDips(16));
            constraints.Connect(cardConstraintLayout.Id, (int)ConstraintSet.End, rootCardConstrainLayout.Id, (int)ConstraintSet.End, _pixelDipConverterProvider.GetPixelFromDips(16));
            // Clearing the bottom link leaves the card anchored by its sides and top, so it wraps
            // its content instead of stretching to the bottom.
            constraints.Clear(cardConstraintLayout.Id, (int)ConstraintSet.Bottom);

            // set the logo image to 60dp height and align it to top
            constraints.Connect(logoImageView.Id, (int)ConstraintSet.Top, rootCardConstrainLayout.Id, (int)ConstraintSet.Top, 0);
            constraints.ConstrainHeight(logoImageView.Id, _pixelDipConverterProvider.GetPixelFromDips(60f));
            // A width of 0 means match-constraint in ConstraintLayout, so the logo stretches
            // between its horizontal anchors.
            constraints.ConstrainWidth(logoImageView.Id, 0);

            // set the button on top left
            constraints.Clear(closeButtonContainer.Id, (int)ConstraintSet.End);
            constraints.Connect(closeButtonContainer.Id, (int)ConstraintSet.Start, rootCardConstrainLayout.Id, (int)ConstraintSet.Start);
            constraints.Connect(closeButtonContainer.Id, (int)ConstraintSet.Bottom, logoImageView.Id, (int)ConstraintSet.Bottom, _pixelDipConverterProvider.GetPixelFromDips(16));

            constraints.ApplyTo(rootCardConstrainLayout);
            // This 0.95 scale is set only on the error path. The card path sets 1.15 instead, and
            // the two never both run for one view.
            cardConstraintLayout.ScaleX = 0.95f;
            cardConstraintLayout.ScaleY = 0.95f;

            logoImageView.SetBackgroundColor(Android.Graphics.Color.Black);
            cardConstraintLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
            closeButton.SetImageResource(Resource.Mipmap.back_braritra);
            // The card fields are hidden after the constraints are applied. The error container
            // and the toolbar title are shown instead.
            ToggleCardElements(ViewStates.Gone);
            ToggleErrorElements(ViewStates.Visible);
        }

        void GetQRCode()
        {
            // An empty or missing QRString leaves the image view unchanged, keeping whatever
            // bitmap it already had.
            if (!string.IsNullOrEmpty(ViewModel?.BrariTraDetails?.QRString))
            {
                // A fixed two-character suffix is appended to QRString, so the encoded text is
                // always the string plus "01".
                string currencyType = "01";
                string barcodeText = ViewModel.BrariTraDetails.QRString + currencyType;
                ZXing.Mobile.BarcodeWriter barcodeWriter = new ZXing.Mobile.BarcodeWriter();
                barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
                barcodeWriter.Options = new ZXing.Common.EncodingOptions()
                {
                    Width = 600,
                    Height = 600
                };

                // The writer renders a 600 by 600 pixel QR bitmap, and it is set on the image view
                // right away.
                Bitmap barcodeBitmap = barcodeWriter.Write(barcodeText);

                qrImageView.SetImageBitmap(barcodeBitmap);
            }
        }

        void BraritradetailsUpdated(object sender, PropertyChangedEventArgs e)
        {
            // Only replacement of BrariTraAccountDetails refreshes the card. Changes to other
            // session properties are ignored.
            if (e.PropertyName == "BrariTraAccountDetails")
            {
                // The refresh reads ViewModel.BrariTraDetails and not the event sender or the
                // session object.
                UpdateCardUIDetails();
            }
        }
        #endregion
        #region public methods

        /// <summary>
        /// Copies each detail field into its label and then redraws the QR code. It can run from
        /// SetUpUI and from session change events.
        /// </summary>
        public void UpdateCardUIDetails()
        {
            _customerNametextView.Text = ViewModel?.BrariTraDetails?.FullName;
            _validFromValueTextView.Text = ViewModel?.BrariTraDetails?.StartDate;
            _expiresEndValueTextView.Text = ViewModel?.BrariTraDetails?.ExpiryDate;
            _cardNumberValueTextView.Text = ViewModel?.BrariTraDetails?.CardNumber;
            // Padding to two digits, so 3 shows as "Issue 03". With no details, the null
            // result is concatenated as empty, giving "Issue ".
            _issueNumberTextView.Text = "Issue " + ViewModel?.BrariTraDetails?.IssueNumber?.PadLeft(2, '0');
            // The £0.00 text is used when the details are missing or when GetAvailableCreditString
            // returns null.
            _availableCreditValueTextView.Text = ViewModel?.BrariTraDetails?.GetAvailableCreditString() ?? "£0.00";
            GetQRCode();
        }

        /// <summary>
        /// Covers the card's labels, the QR image, two decorative images and the divider. The
        /// toolbar title and the error container are handled separately by ToggleErrorElements.
        /// </summary>
        public void ToggleCardElements(ViewStates viewState)
        {
            _customerNametextView.Visibility = viewState;
            _validFromValueTextView.Visibility = viewState;
            _expiresEndValueTextView.Visibility = viewState;
            _cardNumberValueTextView.Visibility = viewState;
            _issueNumberTextView.Visibility = viewState;
            qrImageView.Visibility = viewState;
            imageView3.Visibility = viewState;
            imageView11.Visibility = viewState;
            _availableCreditHeaderTextView.Visibility = viewState;
            _validFromHeaderTextView.Visibility = viewState;
            _expiresEndHeaderTextView.Visibility = viewState;
            _cardNumberHeaderTextView.Visibility = viewState;
            _availableCreditValueTextView.Visibility = viewState;
            _seprator.Visibility = viewState;
        }

        /// <summary>
        /// Only the toolbar title and the error container are switched here. The error labels
        /// inside the container follow the container's visibility.
        /// </summary>
        public void ToggleErrorElements(ViewStates viewState)
        {
            toolbarTitle.Visibility = viewState;
            _errorCardContainer.Visibility = viewState;

        }
        #endregion
        #region Click Events
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.closeButtonContainer)
            {
                // The pattern variable is named Activity, so inside this block it hides the
                // fragment's Activity property.
                if (Context is StartBaseActivity Activity)
                {
                    // Both the contingency path and the tab-bar feature use plain back navigation.
                    // Only the remaining case pops the BrariTra fragments together.
                    if (ContingencyEnabled)
                    {
                        Activity.OnBackPressed();
                    }
                    else if (_featureService.IsFeatureActive("AndroidTabBar"))
                    {
                        Activity.OnBackPressed();
                    }
                    else
                    {
                        Activity.PopBraritraFragments();
                    }
                }
            }
            else if (v.Id == Resource.Id.errorText && (Context is StartBaseActivity activity))
            {
                // Error-text clicks do nothing while the session is disconnected, whichever error
                // panel is showing.
                if (ClientSession.Current?.IsConnected ?? false)
                {
                    // This repeats the SetUpUI test, so a tap on the unavailable panel opens the
                    // dialer. It reads the session card number again at click time.
                    if (ViewModel?.BrariTraDetails?.IsDirectoryCard == false && string.IsNullOrEmpty(ClientSession.Current.BrariTraAccountDetails.CardNumber)
                        || cardExpiredDate < DateTime.Now)
                    {
                        var telephonyManager = (Context as StartBaseActivity)?.GetSystemService(Android.Content.Context.TelephonyService) as TelephonyManager;
                        // When no TelephonyManager is available, the tap does nothing. When one is
                        // found, ActionDial only opens the dialer with the number filled in and
                        // does not place the call.
                        if (telephonyManager is not null)
                        {
                            Intent callIntent = new Intent(Intent.ActionDial);
                            callIntent.SetData(Android.Net.Uri.Parse("tel:020 7946 0000"));
                            Context.StartActivity(callIntent);
                        }
                    }
                    else if (ViewModel.BrariTraDetails.AvailableCredit == 0)
                    {
                        (Context as StartBaseActivity)?.PopBraritraFragments();
                        // The BrariTra fragments are popped before the account message is
                        // published. The returned task is not awaited, so OnClick returns at once.
                        MessageHub.Current.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Open)
                        {
                            TargetUrl = "secure/account/myaccount/braritra/payment"
                        });
                    }                    
                }
            }
        }
        #endregion



    }
}
