/*
 * Phone layout of a store locator store detail view, built on StoreLocatorStoreViewBaseFragment by
 * supplying a layout, SetupUI and UpdateAdapterAndInfo. SetupUI finds the views, applies named
 * styles, translates static text and fills both lists from the current ViewModel data.
 * UpdateAdapterAndInfo reads the views that SetupUI assigns, so SetupUI must have run first. When
 * a store is selected, it fills in name, address and phone, swaps in fresh list adapters and hides
 * the spinner. The close button and back press both notify the caller through the listener with
 * false.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.StoreLocator;
using Next.Droid.Fragments.StoreLocator;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Providers;

namespace Next.Droid
{
    public class StoreLocatorStoreViewPhoneFragment : StoreLocatorStoreViewBaseFragment
    {
        /// <summary>
        /// These overrides give this fragment's layout and mark the instance as not retained.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.fragment_store_view_phone;
        protected override bool ShouldRetainInstance => false;

        private RecyclerView _storeTimesRecyclerView;
        private RecyclerView _storeServicesRecyclerView;
        private TextView _storeBranchNameTextView;
        private TextView _storeAddressHeader;
        private TextView _storeAddressTextView;
        private TextView _storePhoneNumberHeader;
        private TextView _storePhoneNumberTextView;
        private View _storeViewSeparatorView;
        private View _openTimesSeparatorView;
        private ImageButton _storeViewCloseImageButton;
        private Button _storeGetDirectionsButton;
        private NextLoadingSpinnerView _storeLoadingView;
        private TextViewWithCustomFont _openTimesTitleTextView;
        private TextViewWithCustomFont _openTimesBodyTextView;

        /// <summary>
        /// Supplied by the creator; the close button and OnBackPressed both invoke it with false.
        /// </summary>
        private readonly Action<bool> _viewCloseListner;
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();

        /// <summary>
        /// The location and branch id go only to the base constructor; this class keeps just the
        /// close listener.
        /// </summary>
        public StoreLocatorStoreViewPhoneFragment(Action<bool> viewCloseListner, Position currentLocation, string branchId) :
            base(currentLocation, branchId)
        {
            _viewCloseListner = viewCloseListner;
        }

        protected override void SetupUI(View view)
        {
            _storeBranchNameTextView = view.FindViewById<TextView>(Resource.Id.storeNameText);

            _storeAddressHeader = view.FindViewById<TextView>(Resource.Id.storeAddressTitle);
            _storeAddressTextView = view.FindViewById<TextView>(Resource.Id.storeAddress);

            _storePhoneNumberHeader = view.FindViewById<TextView>(Resource.Id.storePhoneNumberTitle);
            _storePhoneNumberTextView = view.FindViewById<TextView>(Resource.Id.storePhone);

            _storeLoadingView = view.FindViewById<NextLoadingSpinnerView>(Resource.Id.storeLoading);

            _storeViewSeparatorView = view.FindViewById<View>(Resource.Id.storeTopBorder);
            _openTimesSeparatorView = view.FindViewById<View>(Resource.Id.storeInfoSeparator);

            // Headers share one title style and bodies share one body style, so the address and
            // phone sections look alike.
            _labelStyleApplicator.ApplyStyle(_storeBranchNameTextView, "StoreLocatorStoreNameLabel");
            _labelStyleApplicator.ApplyStyle(_storeAddressHeader, "StoreLocatorInfoTitleLabel");
            _labelStyleApplicator.ApplyStyle(_storePhoneNumberHeader, "StoreLocatorInfoTitleLabel");

            _labelStyleApplicator.ApplyStyle(_storeAddressTextView, "StoreLocatorInfoBodyLabel");
            _labelStyleApplicator.ApplyStyle(_storePhoneNumberTextView, "StoreLocatorInfoBodyLabel");

            _viewStyleApplicator.ApplyStyle(_storeViewSeparatorView, "StoreLocatorOpenTimesTitleSeparatorView");
            _viewStyleApplicator.ApplyStyle(_openTimesSeparatorView, "StoreLocatorOpenTimesTitleSeparatorView");

            _storeTimesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.storeOpenTimesViewRecyclerView);
            // The initial adapters hold whatever the ViewModel has at setup time;
            // UpdateAdapterAndInfo replaces them with new adapters once a store is selected.
            _storeTimesRecyclerView.SetAdapter(new StoreOpenTimesAdapter(ViewModel.CreateStoreOpeningData()));
            _storeTimesRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));

            // On API 21 and above, nested scrolling is turned off on the RecyclerView itself. On
            // older versions a NestedScrollingChildHelper is created for the view with its flag
            // set to false, and the helper instance is discarded.
            if ((int) Build.VERSION.SdkInt >=  21)
            {
                _storeTimesRecyclerView.NestedScrollingEnabled = false;
            }
            else
            {
                _ = new NestedScrollingChildHelper(_storeTimesRecyclerView)
                {
                    NestedScrollingEnabled = false
                };
            }

            // The services list follows the same steps as the opening times list: adapter,
            // vertical linear layout, nested scrolling disabled.
            _storeServicesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.storeServicesRecyclerView);
            _storeServicesRecyclerView.SetAdapter(new StoreLocatorServicesAdapter(ViewModel.CreateDetailedServices()));
            _storeServicesRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));

            if ((int) Build.VERSION.SdkInt >= 21)
            {
                _storeServicesRecyclerView.NestedScrollingEnabled = false;
            }
            else
            {
                _ = new NestedScrollingChildHelper(_storeServicesRecyclerView)
                {
                    NestedScrollingEnabled = false
                };
            }

            _storeViewCloseImageButton = view.FindViewById<ImageButton>(Resource.Id.storeViewClose);
            _storeViewCloseImageButton.SetImageResource(Resource.Drawable.icon_close_grey);

            // Closing passes false to the listener, the same value that back press sends.
            _storeViewCloseImageButton.Click += delegate
            {
                _viewCloseListner(false);
            };

            _storeGetDirectionsButton = view.FindViewById<Button>(Resource.Id.btnGetDirections);
            // The directions tap goes through a named handler that calls the base
            // StoreGetDirections.
            _storeGetDirectionsButton.Click += StoreGetDirectionsTextView_Click;

            _buttonStyleApplicator.ApplyStyle(_storeGetDirectionsButton, "StoreLocatorDirectionsButton");

            _openTimesTitleTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.storeOpenTimes);
            // The text from the layout is used as the translation key and is replaced by the
            // translated result.
            _openTimesTitleTextView.Text = _translationProvider.Translate(_openTimesTitleTextView.Text);
            _labelStyleApplicator.ApplyStyle(_openTimesTitleTextView, "StoreLocatorInfoTitleLabel");

            _openTimesBodyTextView = view.FindViewById<TextViewWithCustomFont>(Resource.Id.storeOpenTimesText);
            _openTimesBodyTextView.Text = _translationProvider.Translate(_openTimesBodyTextView.Text);
        }

        /// <summary>
        /// With no selected store it returns immediately, leaving the spinner visible and the
        /// fields as they were.
        /// </summary>
        protected override void UpdateAdapterAndInfo()
        {
            if (ViewModel.SelectedStore is null)
            {
                return;
            }

            _storeBranchNameTextView.Text = ViewModel.SelectedStore.BranchName;
            // The six address parts are always joined with newlines, so an empty part still
            // produces a blank line. For example, an empty Street gives the address line, then a
            // blank line, then the town.
            _storeAddressTextView.Text = $"{ViewModel.SelectedStore.Details.Address.AddressLine}\n" +
                                         $"{ViewModel.SelectedStore.Details.Address.Street}\n" +
                                         $"{ViewModel.SelectedStore.Details.Address.Town}\n" +
                                         $"{ViewModel.SelectedStore.Details.Address.City}\n" +
                                         $"{ViewModel.SelectedStore.Details.Address.PostalCode}\n" +
                                         $"{ViewModel.SelectedStore.Details.Address.Country}";
            _storePhoneNumberTextView.Text = ViewModel.SelectedStore.Details.Telephone;
            // New adapters are created rather than updating the existing ones, so both lists show
            // the freshly built opening times and services.
            _storeTimesRecyclerView.SetAdapter(new StoreOpenTimesAdapter(ViewModel.CreateStoreOpeningData()));
            _storeServicesRecyclerView.SetAdapter(new StoreLocatorServicesAdapter(ViewModel.CreateDetailedServices()));

            // The spinner is hidden only after every field and list has been filled.
            _storeLoadingView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Adapts the button's Click event signature to the parameterless StoreGetDirections.
        /// </summary>
        private void StoreGetDirectionsTextView_Click(object sender, EventArgs e) => StoreGetDirections();

        /// <summary>
        /// Base back handling runs first, then the listener is told with false, as the close button
        /// does.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();

            _viewCloseListner(false);
        }
    }
}
