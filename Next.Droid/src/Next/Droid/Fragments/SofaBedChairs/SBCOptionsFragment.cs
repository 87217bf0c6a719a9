/*
 * Shows the "change option" screen for a sofa, bed or chair item. The screen has a header (image,
 * swatch, style, subtitle, price, delivery) and a list of options, and all of it is read from the
 * shared SBCDataContext.Current. OnCreateView binds and styles the views. Each OnResume subscribes
 * to PropertyChanged on the data context and on the client session, builds a new list adapter and
 * fades out the loading spinner, and OnPause undoes the subscriptions, the adapter observer and
 * the click listeners. A tap on the order-swatch button puts a spinner on it and requests a
 * swatch, and when the session's bag update finishes the spinner is removed and an add-to-bag
 * popover is shown. A single-choice dialog for filter and sort options writes the chosen position
 * to the view model and reloads the content from the current URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.SofasBedsChairs;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Enumerations;
using TelmeZo.DataContext;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Models.SBChairs;
using TelmeZo.ViewModels;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.SofaBedChairs
{
    /// <summary>
    /// Fragment for displaying the available options for choosing the size, fabric
    /// and foot of a SBC item
    /// </summary>
    public class SBCOptionsFragment : BaseViewModelFragment<SBCProductOptionsViewModel>, Animation.IAnimationListener, View.IOnClickListener
    {
        #region Controls
        /// <summary>
        /// Bound in SetViewReferencees during OnCreateView and null before that.
        /// </summary>
        RecyclerView OptionsRecyclerView;
        ConstraintLayout orderSwatchView;
        ImageView swatchImageView;
        TextView orderSwatchTextView;
        #endregion

        /// <summary>
        /// Holds the last dialog made by DisplayDialogForOptions, so that
        /// RemovePreviousEventHandlers can detach its ChoiceSelected handler.
        /// </summary>
        private SingleChoiceDialogFragment optionsSingleChoiceDialog;
        private NextLoadingSpinnerViewGrey loadingSpinner;
        private RecyclerView.Adapter adapter;
        /// <summary>
        /// Null means that no observer is registered. LoadUIComponents registers one only when this
        /// is null, and OnPause unregisters it and sets it back to null.
        /// </summary>
        private OptionFragmentDataSetObserver optionFragmentDataSetObserver;
        private ConstraintLayout sBCOptionsFragmentConstraintLayout;
        private View sbcOptionHeaderBackground;
        /// <summary>
        /// Set to true in OnPause. Once it is true, OnStart hides the spinner directly and
        /// OnAnimationEnd no longer does.
        /// </summary>
        private bool fromPause;
        private TextView styleTextView;
        private TextView subtitleTextView;
        private TextView priceTextView;
        private TextView deliveryTextView;
        private Button selectOptionButton;
        private ImageView productImageView;
        /// <summary>
        /// Only SBCOptionsType.Availability selects the filter list and the availability position;
        /// any other value, null included, selects the sort list and the sort position.
        /// </summary>
        private SBCOptionsType? currentOptionsType;
        private View _separator;
        private View _leftSeparator;
        private View _verticalSeparator;
        /// <summary>
        /// True from a swatch-button tap until the bag update finishes. It blocks repeat swatch
        /// orders and decides whether LaunchConfirmationPopUp shows the popover.
        /// </summary>
        private bool _orderSwatchSpinnerVisible;
        StartPhoneActivity parentAc;

        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IFontProvider _fontProvider = Ioc.Default.GetRequiredService<IFontProvider>();
        private readonly IPriceFormatter _priceFormatter = Ioc.Default.GetRequiredService<IPriceFormatter>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        public override bool ShouldReattachOnRotate => true;
        protected override int LayoutResource => Resource.Layout.fragment_sbc_options;

        public SBCOptionsFragment()
        {
            InitFragment();
        }

        #region Lifecycle methods
        void InitFragment()
        {
            AnimationResource = 2130772010;
            ExitAnimationResource = 2130772011;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HidePrimaryNavigation = true;
            // Reads SelectedOptionData without a null check, so a selection must exist before this
            // runs. With a DisplayTitle of "Fabric", the translated "Change {0}" becomes, for
            // example, "Change Fabric".
            Title = string.Format(_translationProvider.Translate("Change {0}"), SBCDataContext.Current.SelectedOptionData.DisplayTitle);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var result = base.OnCreateView(inflater, container, savedInstanceState);
            parentAc = Activity as StartPhoneActivity;
            // The cast gives null under any other host activity, which skips the call.
            parentAc?.ToggleToolbarScrolling(true);
            // The views must be bound before ApplyStyles, which dereferences them.
            SetViewReferencees(result);
            ApplyStyles();
            return result;
        }
        public override void OnStart()
        {
            base.OnStart();

            // After a pause the spinner is hidden here at once, because OnAnimationEnd skips
            // hiding it once fromPause is true.
            if (fromPause == true)
            {
                loadingSpinner.Visibility = ViewStates.Gone;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribed on every resume and removed in OnPause, so the handlers are attached only
            // once per resume and a paused fragment does not react to data or bag changes.
            SBCDataContext.Current.PropertyChanged += SBCContentUpdated;
            _clientSession.CurrentSession.PropertyChanged += LaunchConfirmationPopUp;

            LoadUIComponents();
            UpdateToolbar(Title);
            // Click listeners are attached only while the fragment is resumed; OnPause clears
            // them.
            orderSwatchView?.SetOnClickListener(this);
            selectOptionButton?.SetOnClickListener(this);
        }

        public override void OnPause()
        {
            base.OnPause();

            fromPause = true;
            SBCDataContext.Current.PropertyChanged -= SBCContentUpdated;
            _clientSession.CurrentSession.PropertyChanged -= LaunchConfirmationPopUp;

            // The observer is unregistered only while the adapter still reports observers.
            // Clearing the field lets the next LoadUIComponents register a new observer on the new
            // adapter.
            if (optionFragmentDataSetObserver != null && adapter.HasObservers)
            {
                adapter.UnregisterAdapterDataObserver(optionFragmentDataSetObserver);
                optionFragmentDataSetObserver = null;
            }

            orderSwatchView?.SetOnClickListener(null);
            selectOptionButton?.SetOnClickListener(null);
        }

        public void SBCContentUpdated(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A "Content" change redraws the header and refreshes the list.
            if (e.PropertyName == "Content")
            {
                UpdateUIComponents();
            }

            // The alert shows only when the flag has just turned true; setting it back to false
            // shows nothing.
            if (e.PropertyName == "SofaDataResponseFailed" && SBCDataContext.Current.SofaDataResponseFailed)
            {
                // The alert is titled with the option's display title, for example "Fabric
                // currently unavailable".
                var optionType = SBCDataContext.Current.SelectedOptionData.DisplayTitle;
                DisplayUnavailableAlert(optionType);
            }
        }

        #endregion

        #region UI Component methods
        /// <summary>
        /// Initial loading of UI components for the Bed/Chair/Sofa options page
        /// </summary>
        protected void LoadUIComponents()
        {
            try
            {
                UpdateHeaderUI();

                OptionsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));
                // A new adapter replaces the old one on each resume, so the observer must also be
                // attached again, as below.
                adapter = new OptionsFragmentRecyclerAdapter();
                OptionsRecyclerView.SetAdapter(adapter);

                if (optionFragmentDataSetObserver == null)
                {
                    // The observer is built around the same RecyclerView and attached to the
                    // adapter created just above.
                    optionFragmentDataSetObserver = new OptionFragmentDataSetObserver(OptionsRecyclerView);
                    adapter.RegisterAdapterDataObserver(optionFragmentDataSetObserver);
                }

                // Fades the spinner once, from fully opaque to transparent, over the duration
                // taken from the resource; OnAnimationEnd then hides it unless fromPause is set.
                var animation = new AlphaAnimation(1, 0); // Fade out
                animation.SetAnimationListener(this);
                animation.Interpolator = new AccelerateInterpolator();
                animation.Duration = (long)Resources.GetInteger(Resource.Integer.productlist_animation_light_duration);
                animation.RepeatCount = 0;

                loadingSpinner.StartAnimation(animation);
            }
            catch (ArgumentException)
            {
                // This app crashes whenever the SofaBedChairActivity trying to finish, but a fragment in the MainWindow's 
                // frame layout is trying to reload. Found on a Surface Duo.
                Activity?.OnBackPressed();
            }
        }

        /// <summary>
        /// Updates the options list and the header view in the Sofa/Chair/Bed options UI
        /// </summary>
        public void UpdateUIComponents()
        {
            UpdateHeaderUI();
            // Refreshes whichever adapter the RecyclerView holds, which is the one set in
            // LoadUIComponents.
            OptionsRecyclerView.GetAdapter().NotifyDataSetChanged();
        }

        private void UpdateHeaderUI()
        {
            // The text is formatted before translation, so with "Fabric" the key is "Select
            // Fabric"; with no selection it is "Select ".
            selectOptionButton.Text = $"Select {(SBCDataContext.Current.SelectedOptionData?.DisplayTitle ?? string.Empty)}".Translate();
            // A null or empty PrimaryImagery list gives a null URL.
            var imageUrl = SBCDataContext.Current.Content.PrimaryImagery?.FirstOrDefault()?.Image;
            if (imageUrl is null)
            {
                imageUrl = string.Empty;
            }
            // A null URL was turned into an empty string above, so this one check covers both
            // cases; without an image Glide is not called and the view keeps its previous picture.
            if (!string.IsNullOrEmpty(imageUrl))
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imageUrl).Into(productImageView);
            }

            // Takes the thumbnail of the ItemImagery entry whose key is "SideTabSwatchImage"; a
            // missing entry, or missing content, gives an empty string, which is still passed to
            // Glide.
            var swatchUrl = SBCDataContext.Current?.Content?.ItemImagery.Find(x => x.Key == "SideTabSwatchImage")?.ImageThumb ?? "";
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(swatchUrl).Into(swatchImageView);

            styleTextView.Text = SBCDataContext.Current.Content?.SelectedItem?.Style ?? "";

            string subTitle = null;
            // The Fabric branch shows "fabric - colour", for example "Velvet - Grey", and leaves
            // the swatch button's visibility unchanged. Feet and every other cell type show a
            // single value and hide the swatch button.
            switch (SBCDataContext.Current.SelectedOptionData.CellType)
            {
                case CellType.Fabric:
                    // With no selected item this interpolates to " - ".
                    subTitle = $"{SBCDataContext.Current.Content?.SelectedItem?.Fabric} - {SBCDataContext.Current.Content?.SelectedItem?.Colour}";
                    break;
                case CellType.Feet:
                    subTitle = SBCDataContext.Current.Content?.SelectedItem?.Feet ?? "";
                    orderSwatchView.Visibility = ViewStates.Gone;
                    break;
                default:
                    subTitle = SBCDataContext.Current.Content?.SelectedItem?.Size ?? "";
                    orderSwatchView.Visibility = ViewStates.Gone;
                    break;
            }

            subtitleTextView.Text = subTitle;
            // The price is turned into a string before it is formatted; with no selected item the
            // formatter receives null.
            priceTextView.Text = _priceFormatter.FormatPrice(SBCDataContext.Current?.Content?.SelectedItem?.Price.ToString(), false);
            // With no selected item this shows "in ".
            deliveryTextView.Text = $"in {SBCDataContext.Current?.Content?.SelectedItem?.DeliveryDesc}";
        }

        public void OnAnimationEnd(Animation animation)
        {
            if (!fromPause)
            {
                loadingSpinner.Visibility = ViewStates.Gone;
            }
        }

        public void OnAnimationRepeat(Animation animation)
        {
            // Interface requirement
        }

        public void OnAnimationStart(Animation animation)
        {
            // Interface requirement
        }

        // Initalise the view objects
        private void SetViewReferencees(View view)
        {
            // FindViewById returns null for ids that are not in the layout. ApplyStyles allows
            // missing separators but dereferences the other views.
            sbcOptionHeaderBackground = view.FindViewById<View>(Resource.Id.sbc_option_header_background);
            sBCOptionsFragmentConstraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.sbc_options_fragment_constraint_layout);
            loadingSpinner = view.FindViewById<NextLoadingSpinnerViewGrey>(Resource.Id.loading_spinner);
            OptionsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.options_recyclerview);

            styleTextView = view.FindViewById<TextView>(Resource.Id.sbc_options_header_title_txt);
            subtitleTextView = view.FindViewById<TextView>(Resource.Id.sbc_options_header_subtitle_txt);
            priceTextView = view.FindViewById<TextView>(Resource.Id.sbc_options_header_price_txt);
            deliveryTextView = view.FindViewById<TextView>(Resource.Id.sbc_options_delivery_time_txt);
            productImageView = view.FindViewById<ImageView>(Resource.Id.sbc_options_header_image);
            selectOptionButton = view.FindViewById<Button>(Resource.Id.select_option_btn);

            orderSwatchView = view.FindViewById<ConstraintLayout>(Resource.Id.btnOrderSwatch);
            swatchImageView = view.FindViewById<ImageView>(Resource.Id.btnSwatchImageview);
            orderSwatchTextView = view.FindViewById<TextView>(Resource.Id.btnOrderSwatchTextView);
            _separator = view.FindViewById<View>(Resource.Id.sbc_options_vertical_separator);
            _leftSeparator = view.FindViewById<View>(Resource.Id.sbc_options_left_separator);
            _verticalSeparator = view.FindViewById<View>(Resource.Id.sbc_options_center_line);
        }

        private void ApplyStyles()
        {
            // The Xamarin.Forms colours from IColorResources are converted to Android colours with
            // ToAndroid.
            sbcOptionHeaderBackground.SetBackgroundColor(_colorResources.BackgroundDefaultColor.ToAndroid());
            _separator?.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            _leftSeparator?.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            _verticalSeparator?.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());

            _labelStyleApplicator.ApplyStyle(styleTextView, "SBCOptionsHeaderTitleLabel");
            _labelStyleApplicator.ApplyStyle(subtitleTextView, "SBCOptionsHeaderSubtitleLabel");
            _labelStyleApplicator.ApplyStyle(priceTextView, "SBCOptionsHeaderPriceLabel");
            _labelStyleApplicator.ApplyStyle(deliveryTextView, "SBCOptionsHeaderDeliveryTimeLabel");
            _labelStyleApplicator.ApplyStyle(orderSwatchTextView, "SBCOrderSwatchLabel");
            _buttonStyleApplicator.ApplyStyle(selectOptionButton, "PrimaryPushButton");
        }
        #endregion

        #region Events
        public void OnClick(View view)
        {
            // The swatch is ordered only while no earlier order is pending. The flag and the
            // spinner are cleared in LaunchConfirmationPopUp once the bag update finishes.
            if (view.Id == Resource.Id.btnOrderSwatch)
            {
                if (!_orderSwatchSpinnerVisible)
                {
                    _orderSwatchSpinnerVisible = true;
                    orderSwatchView.AddNextLoadingSpinnerInCentre();
                    SBCDataContext.Current.OrderSwatch();
                }
            }
            else if(view.Id == Resource.Id.select_option_btn)
            {
                // The select button only navigates back; it changes no selection here.
                Activity.OnBackPressed();
            }
        }

        private void DisplayDialogForOptions(List<FilterAndSortOptions> options, int selectedChoice)
        {
            if (options != null)
            {
                // The labels come from OptionsDisplayNames of the given list, and selectedChoice
                // is passed as the preselected index. The handler is attached to each new dialog,
                // and RemovePreviousEventHandlers detaches it only from the dialog held in the
                // field.
                optionsSingleChoiceDialog = new SingleChoiceDialogFragment(SBCDataContext.Current.Content.OptionsDisplayNames(options).ToArray(), Activity,
                    selectedChoice);
                optionsSingleChoiceDialog.ChoiceSelected += OptionsSingleChoiceDialog_ChoiceSelected;

                optionsSingleChoiceDialog.Show(FragmentManager, "optionsButton");
            }
        }

        /// <summary>
        /// Gets the options to display and the currently selected choice
        /// for the current options type
        /// </summary>
        private void GetDisplayOptionsAndCurrentSelectedChoice(out List<FilterAndSortOptions> options, out int selectedChoice)
        {
            // An unset position becomes 0 through GetValueOrDefault, so the first entry is
            // preselected.
            if (currentOptionsType == SBCOptionsType.Availability)
            {
                options = SBCDataContext.Current.Content.FilterOptions;
                selectedChoice = ViewModel.CurrentSBCAvailabilityPosition.GetValueOrDefault();
            }
            else
            {
                options = SBCDataContext.Current.Content.SortOptions;
                selectedChoice = ViewModel.CurrentSBCSortPosition.GetValueOrDefault();
            }
        }

        private void RemovePreviousEventHandlers()
        {
            if (optionsSingleChoiceDialog != null)
            {
                optionsSingleChoiceDialog.ChoiceSelected -= OptionsSingleChoiceDialog_ChoiceSelected;
            }
        }

        private void OptionsSingleChoiceDialog_ChoiceSelected(object sender, int index)
        {
            if (currentOptionsType == SBCOptionsType.Availability)
            {
                var UrlEntry = SBCDataContext.Current.Content.FilterOptions.ElementAtOrDefault(index);
                // The position is stored before the reload, so the next dialog preselects it. The
                // entry's Value is passed as the filter argument with sort null, and the sort
                // branch below passes it the other way round. The reload task is not awaited, so
                // this handler returns before the reload completes.
                ViewModel.CurrentSBCAvailabilityPosition = index;
                SBCDataContext.Current.UpdateContentWithURL(SBCDataContext.Current.Content.CurrentUrl, null, UrlEntry.Value).ConfigureAwait(false);
            }
            else
            {
                var UrlEntry = SBCDataContext.Current.Content.SortOptions.ElementAtOrDefault(index);
                ViewModel.CurrentSBCSortPosition = index;
                SBCDataContext.Current.UpdateContentWithURL(SBCDataContext.Current.Content.CurrentUrl, UrlEntry.Value, null).ConfigureAwait(false);
            }
        }

        private void DisplayUnavailableAlert(string optionType)
        {
            // Built on the host activity. The title is formatted before translation, so the
            // translation key includes the option name, and the OK button only closes the dialog.
            var alert = new Android.App.AlertDialog.Builder(Activity);
            alert.SetTitle(_translationProvider.Translate($"{optionType} currently unavailable"));
            alert.SetMessage(_translationProvider.Translate("Please select another."));
            alert.SetPositiveButton(_translationProvider.Translate("Ok"), (sender, e) =>
            {
                // Nothing to do
            });

            alert.Show();
        }
        #endregion

        /// <summary>
        /// Method to show confirmation pop-up after an 'add to bag' event
        /// </summary>
        private void LaunchConfirmationPopUp(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to a BagUpdateInProgress change whose new value is false, that is, to a
            // finished bag update.
            if (e.PropertyName == nameof(_clientSession.CurrentSession.BagUpdateInProgress) && !_clientSession.CurrentSession.BagUpdateInProgress)
            {
                var helper = new AddToBagPopoverHelper(this);
                // Only an update that follows this fragment's own swatch order shows the popover;
                // any other finished update does nothing.
                if (_orderSwatchSpinnerVisible)
                {
                    _orderSwatchSpinnerVisible = false;
                    // This removes the spinner that OnClick added with
                    // AddNextLoadingSpinnerInCentre.
                    orderSwatchView.RemoveNextLoadingSpinner();
                    //Passing empty string as Color because we need a default opaque color.  We cannot specify 'null' becuase it breaks logic for showing the pretip padlock icon which requires the tint to be set specifically (it shows by default).
                    helper.ShowPopover(SBCDataContext.Current?.Content?.SelectedItem?.SwatchItemNumber.ToString(), SBCDataContext.Current?.Content?.SelectedItem?.SwatchOptionCode, string.Empty);
                }
            }
        }
    }
}
