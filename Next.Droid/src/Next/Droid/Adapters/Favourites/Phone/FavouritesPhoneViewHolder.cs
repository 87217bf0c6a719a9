/*
 * Binds one favourites entry to a phone list row and passes taps on to the row's cell view model
 * or to the owning page through constructor callbacks. The constructor looks up the child views
 * once. The public FavouritesInitView overload runs on each bind: it builds a new
 * FavouritesCellViewModel, registers it with the page view model and posts the filling of the row
 * to the main thread. The cell view model calls back through the delegate methods near the end,
 * which switch the notify-me widgets and the main button text. The chosen size lives on the item's
 * options loader and in _selectedOptionIndex, and the picker, the stock line and add-to-bag all
 * read that shared state.
 */
using System;
using System.Linq;
using Android.Content;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.Transitions;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using Next.Droid.Platform.Controls;
using TelmeZo.ViewModels.ShoppingListViewModels;
using TelmeZo.Extensions;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Essentials;
using Xamarin.Forms;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views.Animations;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;
using Button = Android.Widget.Button;
using ResizableImageView = Next.Droid.Platform.Controls.ResizableImageView;

namespace Next.Droid.Adapters.Favourites.Phone
{
    /// <summary>
    /// Serves as the click listener for all six tappable views and as the delegate the cell view
    /// model calls back into, so one instance handles both directions for its row.
    /// </summary>
    public class FavouritesPhoneViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, AlmeTix.Shared.ViewModels.IFavouritesCellViewModelDelegate
    {
        /// <summary>
        /// The adapter supplies these; they are invoked with the bound item and the position stored
        /// at bind time, and this class does not add or remove anything itself.
        /// </summary>
        private readonly Action<ShoppingListItem, int> _addToBagFromFavouritesAction;
        private readonly Action<ShoppingListItem, int> _removeFromFavouritesAction;
        private readonly Action _hideKeyBoardAction;

        /// <summary>
        /// Each holder resolves these from the container when it is constructed; GetRequiredService
        /// throws if a service is not registered, so building the holder fails rather than leaving
        /// a null field.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider = Ioc.Default.GetRequiredService<IItemCodeFormatProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

        /// <summary>
        /// Replaced on every bind. The click handlers treat them as the current row's data.
        /// </summary>
        private int _itemPosition;
        private ShoppingListItem _favouritesItem;

        private View _itemView;
        private ResizableImageView _productImageView;
        private TextView _productBrandName;
        private TextView _productDescription;
        private TextView _legalWarning;
        private TextView _readMoreLabel;
        /// <summary>
        /// Only ReadMoreLabel_Click changes this; true means the legal warning currently has no
        /// line limit.
        /// </summary>
        private bool _isLegalWarningExpanded;
        private TextView _productCode;
        private TextView _productPrice;
        private TextView _stockStatus;
        private Button _removeButton;
        private Button _addToBagButton;
        private TextView _sizeDropDown;
        private TextView _stockArrivingSoonText;
        private EditText _emailAddressEditText;
        private TextView _thankYouText;
        private TextView _invalidEmailText;
        private TextView _sizeTextView;
        /// <summary>
        /// Kept in a field so the choice handler can detach itself from this dialog.
        /// </summary>
        private SingleChoiceDialogFragment _sizeOptionAlertDialog;
        private NextLoadingSpinnerViewWhite _addToBagLoadingSpinner;
        private FragmentManager _supportFragmentManager;

        private FavouritesCellViewModel _viewModel;
        private FavouritesPageViewModel _pageViewModel;
        /// <summary>
        /// Index into the size list. It is passed to the dialog as the pre-checked entry, set from
        /// the dialog's choice or from the item in ShowPicker, and used by the fallback stock text.
        /// </summary>
        private int _selectedOptionIndex;
        /// <summary>
        /// Read once in the constructor, so each holder keeps the flag value it was built with.
        /// </summary>
        private readonly bool _isAkamaiImageryEnabled;

        public FavouritesPhoneViewHolder(View itemView, Action<ShoppingListItem, int> addToBagFromFavourites, Action<ShoppingListItem, int> removeFromFavourites, Action hideKeyBoardAction) : base(itemView)
        {
            _addToBagFromFavouritesAction = addToBagFromFavourites;
            _removeFromFavouritesAction = removeFromFavourites;
            _hideKeyBoardAction = hideKeyBoardAction;
            // Image loading and the image URL passed to detail navigation both use this one value.
            _isAkamaiImageryEnabled = Ioc.Default.GetRequiredService<IFeatureService>().IsFeatureActive("imagemanager");
            FavouritesInitView(itemView);
        }

        /// <summary>
        /// Runs once per holder from the constructor. It caches views and sets texts that do not
        /// depend on the item, so a bind does not have to look them up again.
        /// </summary>
        protected void FavouritesInitView(View itemView)
        {
            _productImageView = itemView.FindViewById<ResizableImageView>(Resource.Id.productImageView);
            _productBrandName = itemView.FindViewById<TextView>(Resource.Id.productBrandName);
            _productDescription = itemView.FindViewById<TextView>(Resource.Id.productDescription);
            _legalWarning = itemView.FindViewById<TextView>(Resource.Id.legalWarning);
            _readMoreLabel = itemView.FindViewById<TextView>(Resource.Id.readMoreLabel);
            _productCode = itemView.FindViewById<TextView>(Resource.Id.productCode);
            _productPrice = itemView.FindViewById<TextView>(Resource.Id.productPrice);
            _stockStatus = itemView.FindViewById<TextView>(Resource.Id.stockStatus);
            _addToBagLoadingSpinner = itemView.FindViewById<NextLoadingSpinnerViewWhite>(Resource.Id.addToBagLoadingSpinner);
            _sizeDropDown = itemView.FindViewById<TextView>(Resource.Id.textLabelDropDown);
            _sizeTextView = itemView.FindViewById<TextView>(Resource.Id.sizeTextView);
            _removeButton = itemView.FindViewById<Button>(Resource.Id.removeButton);
            _addToBagButton = itemView.FindViewById<Button>(Resource.Id.addToBagButton);
            _stockArrivingSoonText = itemView.FindViewById<TextView>(Resource.Id.stockArrivingSoonLabel);
            _emailAddressEditText = itemView.FindViewById<EditText>(Resource.Id.editTextEmail);
            _thankYouText = itemView.FindViewById<TextView>(Resource.Id.textThanksHaveError);
            _invalidEmailText = itemView.FindViewById<TextView>(Resource.Id.textError);

            _removeButton.Text = _translationProvider.Translate("Remove");
            _sizeTextView.Text = _translationProvider.Translate("Size");
            _readMoreLabel.Text = _translationProvider.Translate("Read more");

            // Removing before adding leaves exactly one subscription, even if this runs again on
            // the same view.
            _legalWarning.LayoutChange -= SetUpReadMoreLabel;
            _legalWarning.LayoutChange += SetUpReadMoreLabel;
            _itemView = itemView;
        }

        /// <summary>
        /// Runs on every bind inside the posted main-thread block, so a recycled row gets its
        /// styles again after its texts are set.
        /// </summary>
        private void ApplyStyling()
        {
            _labelStyleApplicator
                .ApplyStyle(_productDescription, "FavTableViewCellTitleLabel");
            _labelStyleApplicator
                .ApplyStyle(_productBrandName, "FavTableViewCellBrandLabel");
            _labelStyleApplicator
                .ApplyStyle(_legalWarning, "FavTableViewCellLegalWarningStyle");
            _labelStyleApplicator
                .ApplyStyle(_readMoreLabel, "FavReadMoreLabelStyle");
            _labelStyleApplicator
                .ApplyStyle(_sizeTextView, "FavTableViewCellSizeTextLabel");
            _labelStyleApplicator
                .ApplyStyle(_productCode, "FavTableViewCellItemCodeLabel");
            _labelStyleApplicator
                .ApplyStyle(_sizeDropDown, "FavTableViewCellSizePickerTextButton");
            _labelStyleApplicator
                .ApplyStyle(_stockStatus, "FavTableViewCellInStockLabel");

            _buttonStyleApplicator
                .ApplyStyle(_addToBagButton, "PrimaryPushButton");
            _buttonStyleApplicator
                .ApplyStyle(_removeButton, "FavTableViewCellRemoveButton");

            _itemView.SetBackgroundColor(_colorResources.BackgroundDefaultColor.ToAndroid());

            // The RTL branch has no else, so alignment set here is not undone by a later bind on
            // the same holder.
            if (_clientSession.Country.SelectedLanguage.IsRightToLeft)
            {
                _productBrandName.Gravity = GravityFlags.End;
                _productCode.Gravity = GravityFlags.Start;
            }
        }

        /// <summary>
        /// Converts the provider's height from dp to pixels, and an empty brand collapses to zero
        /// so it leaves no gap. For example, 20 dp at density 1.5 gives 30 px, and 13 dp gives
        /// 19.5, which the int cast truncates to 19.
        /// </summary>
        private void UpdateBrandNameHeight()
        {
            int height = (int)((!String.IsNullOrEmpty(_productBrandName.Text) ? _valueProvider.GetFavouriteBrandNameHeight() : 0) * _productBrandName.Context.Resources.DisplayMetrics.Density);

            ViewGroup.LayoutParams layout = _productBrandName.LayoutParameters;
            layout.Height = height;
            _productBrandName.LayoutParameters = layout;
        }

        /// <summary>
        /// Sets this holder as the handler for the six tappable views and resubscribes the cell
        /// view model. Before the first bind _viewModel is null, so only the listeners are set.
        /// </summary>
        public void AddOnClickListeners()
        {
            _productImageView.SetOnClickListener(this);
            _removeButton.SetOnClickListener(this);
            _readMoreLabel.SetOnClickListener(this);
            _addToBagButton.SetOnClickListener(this);
            _sizeDropDown.SetOnClickListener(this);
            _emailAddressEditText.SetOnClickListener(this);
            if (_viewModel != null)
            {
                _viewModel.Subscribe();
            }
        }

        /// <summary>
        /// The counterpart of AddOnClickListeners: it detaches the listeners and unsubscribes the
        /// current cell view model.
        /// </summary>
        public void RemoveOnClickListeners()
        {
            _productImageView.SetOnClickListener(null);
            _removeButton.SetOnClickListener(null);
            _readMoreLabel.SetOnClickListener(null);
            _addToBagButton.SetOnClickListener(null);
            _sizeDropDown.SetOnClickListener(null);
            _emailAddressEditText.SetOnClickListener(null);
            if (_viewModel != null)
            {
                _viewModel.UnSubscribe();
            }
        }

        /// <summary>
        /// Called per bind. Fields must be stored before SetUpUIViews, because the posted block and
        /// every handler read them.
        /// </summary>
        public void FavouritesInitView(ShoppingListItem shoppingListItem, int itemPosition, FavouritesPageViewModel pageModel)
        {
            _pageViewModel = pageModel;
            _favouritesItem = shoppingListItem;
            _itemPosition = itemPosition;
            SetUpUIViews();
        }

        /// <summary>
        /// A bind with a null item creates no view model and leaves the previous _viewModel and
        /// texts in place; only the button state below is set.
        /// </summary>
        private void SetUpUIViews()
        {
            if (_favouritesItem != null)
            {
                // A new cell view model per bind is registered with the page view model so the
                // page can reach this row's model.
                _viewModel = new FavouritesCellViewModel(_favouritesItem, this);
                _pageViewModel.RegisterCellViewModel(_viewModel);

                // The block runs later on the main thread, so the checkout button state below is
                // applied first, and stock checks inside the block may then disable the button
                // again.
                _essentials.BeginInvokeOnMainThread(() =>
                {
                    _productBrandName.Text = _favouritesItem.Brand;
                    _productDescription.Text = _favouritesItem.ItemDescription;
                    _legalWarning.Text = _favouritesItem.LegalWarning;
                    _productCode.Text = _itemCodeFormatProvider.AddDashesInItemCode(_favouritesItem.ItemNumber);
                    _productPrice.Text = _favouritesItem?.GetPrice();
                    // An option code of "-1" means no size is chosen yet, so the placeholder text
                    // is shown instead.
                    _sizeDropDown.Text = _favouritesItem?.SelectedOptionCode() != "-1" ? _favouritesItem?.SelectedOptionDescription() : "Select Size".Translate();

                    LoadFavouritesProductImage();
                    UpdateSelectedButtonText();
                    SetUpStockStatusText();
                    // Resets the notify-me widgets a recycled row may still show from another
                    // item.
                    HideNotifyMeUIView();
                    UpdateBrandNameHeight();
                    ApplyStyling();
                    // Runs last so the view model starts from a row whose views are already
                    // filled.
                    _viewModel.SetupInitialCell();
                });
            }

            // Checkout off dims the button to 30% and disables it. SetUpStockStatusText uses the
            // same pair for sold-out sizes.
            if (_clientSession.IsCheckoutEnabled)
            {
                _addToBagButton.Alpha = 1f;
                _addToBagButton.Enabled = true;
            }
            else
            {
                _addToBagButton.Alpha = 0.3f;
                _addToBagButton.Enabled = false;
            }
        }

        private void HideNotifyMeUIView()
        {
            _stockArrivingSoonText.Visibility = ViewStates.Gone;
            _emailAddressEditText.Visibility = ViewStates.Gone;
            _thankYouText.Visibility = ViewStates.Gone;
            _invalidEmailText.Visibility = ViewStates.Gone;
            _addToBagButton.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Measures the whole warning as one line. If it is wider than two line widths, it cannot
        /// fit in the two-line collapsed state, so "Read more" is shown. For example, with a view
        /// 300 px wide, 650 px of text shows the label and 550 px hides it.
        /// </summary>
        private void SetUpReadMoreLabel(object sender, EventArgs args)
        {
            // A width of zero means the view is not laid out yet, and the guard skips that pass.
            if (!string.IsNullOrWhiteSpace(_legalWarning.Text) && _legalWarning.Paint != null && _legalWarning.Width > 0)
            {
                var textWidth = _legalWarning.Paint.MeasureText(_legalWarning.Text);
                Device.BeginInvokeOnMainThread(() =>
                {
                    _readMoreLabel.Visibility = textWidth > _legalWarning.Width * 2 ? ViewStates.Visible : ViewStates.Gone;
                });
            }
        }

        /// <summary>
        /// Clearing any earlier Glide request on this view first stops a late result for another
        /// item from landing in the recycled row.
        /// </summary>
        private void LoadFavouritesProductImage()
        {
            // Glide refuses to start a request for a destroyed activity, so both Glide calls are
            // guarded by this check.
            if (!Xamarin.Essentials.Platform.CurrentActivity.IsDestroyed)
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Clear(_productImageView);
            }
            string imageUrl = UrlHelper.GetShoppingListItemImageUrl(_valueProvider,_favouritesItem, _isAkamaiImageryEnabled);
            // The random suffix gives rows showing the same image URL different transition names.
            _productImageView.TransitionName = imageUrl + new Random().Next().ToString();
            // Blanking the image at once keeps the previous item's picture from showing while the
            // new one loads.
            _productImageView.SetImageBitmap(null);
            _productImageView.ContentDescription = _favouritesItem.ItemDescription;
            if (!string.IsNullOrEmpty(imageUrl) && !Xamarin.Essentials.Platform.CurrentActivity.IsDestroyed)
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imageUrl)
                    .Apply(RequestOptions.NoTransformation()).SkipMemoryCache(true).Into(_productImageView);
            }
        }

        private void SetUpStockStatusText()
        {
            // Until a size has been picked the stock line is cleared, so it shows nothing from
            // an item bound before.
            if (_favouritesItem.HasSelectedOption())
            {
                // When checkout is on, the button is re-enabled before the checks below so a
                // previous sold-out state does not stick. Otherwise the line is made Invisible,
                // which keeps its space.
                if (_clientSession.IsCheckoutEnabled)
                {
                    _addToBagButton.Enabled = true;
                    _addToBagButton.Alpha = 1f;
                    _stockStatus.Visibility = ViewStates.Visible;

                    // Both sold-out codes show the same red text and disable adding.
                    if (_viewModel.CompareSelectedStockOptionInformation("SoldOut") || _viewModel.CompareSelectedStockOptionInformation("SaleSoldOut"))
                    {
                        _stockStatus.Text = "Out of Stock";
                        _stockStatus.SetTextColor(_colorResources.ErrorMainColor.ToAndroid());
                        _addToBagButton.Alpha = 0.3f;
                        _addToBagButton.Enabled = false;
                    }
                    else if (_viewModel.CompareSelectedStockOptionInformation("InStock"))
                    {
                        _stockStatus.Text = _viewModel.GetSelectedOptionStockText();
                        _stockStatus.SetTextColor(_colorResources.SuccessMainColor.ToAndroid());
                    }
                    else if (_viewModel.CompareSelectedStockOptionInformation("LowStock"))
                    {
                        _stockStatus.Text = "Low Stock";
                        _stockStatus.SetTextColor(_colorResources.WarningMainColor.ToAndroid());
                    }
                    else
                    {
                        // For other stock codes, the text comes from the option at
                        // _selectedOptionIndex with "- " stripped, so "- X" becomes "X". Any
                        // missing link in the chain yields null text.
                        _stockStatus.Text = _favouritesItem?.OptionsLoader?.ItemOptionInfo?.Options?.ElementAtOrDefault(_selectedOptionIndex)?.Stock?.Text.Replace("- ", "");
                        _stockStatus.SetTextColor(_colorResources.WarningMainColor.ToAndroid());
                    }
                }
                else
                {
                    _stockStatus.Visibility = ViewStates.Invisible;
                }
            }
            else
            {
                _stockStatus.Text = string.Empty;
            }
        }

        protected void AddToBagFromFavourites_Click(object sender, EventArgs e)
        {
            // The view model decides from the current button text and the email field whether this
            // tap adds, opens the notify-me flow or submits an email.
            if (_clientSession.IsCheckoutEnabled)
            {
                _viewModel.SelectOptionTapped = true;
                _viewModel.DidTapAddToBagButton(_addToBagButton.Text, _emailAddressEditText.Text);
            }
        }

        protected void RemoveItemFromFavourites_Click(object sender, EventArgs e)
        {
            _removeFromFavouritesAction?.Invoke(_favouritesItem, _itemPosition);
        }

        /// <summary>
        /// Items without a linked number open the item page with a shared image transition and the
        /// dashed code. Linked items open the configurable page with the raw number and no image.
        /// </summary>
        protected void ProductImageView_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_favouritesItem.LinkedItemNumber))
            {
                TransitionImageData productImageData = new TransitionImageData(_productImageView, UrlHelper.GetShoppingListItemImageUrl(_valueProvider,_favouritesItem, _isAkamaiImageryEnabled));
                ShoppingListViewModel.NavigateToSelectedItem(_itemCodeFormatProvider.AddDashesInItemCode(_favouritesItem.ItemNumber), productImageData);
            }
            else
            {
                ShoppingListViewModel.NavigateToSelectedConfigurableItem(_favouritesItem.ItemNumber);
            }
        }

        /// <summary>
        /// No dialog is shown when there are no sizes. The cast throws if the row's context is not
        /// an AppCompatActivity.
        /// </summary>
        private void LoadSizeOptionAlertDialog()
        {
            if (_favouritesItem?.OptionsLoader?.Sizes.Count > 0)
            {
                _supportFragmentManager = ((AppCompatActivity)ItemView.Context).SupportFragmentManager;
                // Each call builds a new dialog with the current index pre-checked, and the title
                // is the size resource string run through translation.
                _sizeOptionAlertDialog = new SingleChoiceDialogFragment(_favouritesItem?.OptionsLoader?.Sizes.Select(size => size.Name).ToArray(), ItemView.Context, _selectedOptionIndex, ItemView.Context.Resources.GetString(Resource.String.size).Translate(), null, null, Resource.Style.DialogBoxStyleV2);
                _sizeOptionAlertDialog.ChoiceSelected += SizeOptionAlertDialog_ChoiceSelected;
                _sizeOptionAlertDialog.Show(_supportFragmentManager, nameof(Next.Droid.Fragments.Favourites.Phone.FavouritesPhoneFragment));
            }
        }

        /// <summary>
        /// Handles a size chosen in the dialog. It stores the choice, refreshes text, stock and
        /// price, then may continue into notify-me or add-to-bag.
        /// </summary>
        private void SizeOptionAlertDialog_ChoiceSelected(object sender, int selectedOptionIndex)
        {
            _selectedOptionIndex = selectedOptionIndex;
            // Detaching here means a dialog opened later does not deliver choices twice.
            _sizeOptionAlertDialog.ChoiceSelected -= SizeOptionAlertDialog_ChoiceSelected;
            // ElementAtOrDefault yields null for an index past the end, so the selected option can
            // become null.
            _favouritesItem.OptionsLoader.ItemOptionInfo.SelectedOption = _favouritesItem.OptionsLoader.ItemOptionInfo.Options.ElementAtOrDefault(selectedOptionIndex);
            UpdateSelectedButtonText();
            SetUpStockStatusText();
            _productPrice.Text = _favouritesItem?.GetPrice();

            // A coming-soon size starts notify-me only when that feature is active. Otherwise the
            // add-to-bag path resumes only when this picker was opened from add-to-bag and the
            // size is in stock.
            if (_favouritesItem.OptionsLoader.ItemOptionInfo.IsComingSoon && _featureService.IsFeatureActive("NotifyMe"))
            {
                _viewModel.DoNotifyMe(true);
            }
            else if (_favouritesItem.OptionsLoader.CalledByAddToBag && _viewModel.CompareSelectedStockOptionInformation("InStock"))
            {
                DoAddToBag();
            }

            // This reads SelectedOption.Name, so it relies on the chosen index having matched an
            // option.
            _analyticsService.SendEventToFirebase("favourites", "favourites_size_select", _favouritesItem.OptionsLoader.ItemOptionInfo.SelectedOption.Name);
        }
        private void DoAddToBagOnceSizeOptionVerified()
        {
            if (_favouritesItem?.OptionsLoader?.ItemOptionInfo?.SelectedOption == null)
            {
                return;
            }
            _addToBagFromFavouritesAction?.Invoke(_favouritesItem, _itemPosition);
        }
        
        /// <summary>
        /// Without a chosen size the text is left as is, which keeps the "Select Size" placeholder
        /// from the bind.
        /// </summary>
        private void UpdateSelectedButtonText()
        {

            if (_favouritesItem.SelectedOptionCode() != "-1")
            {
                _sizeDropDown.Text = _favouritesItem?.SelectedOptionDescription();
            }
        }

        /// <summary>
        /// Clearing both loader flags marks this load as a plain size pick, so a later choice does
        /// not trigger add-to-bag or an out-of-stock filter. The load is started without awaiting
        /// it.
        /// </summary>
        protected void SelectOption_Click(object sender, EventArgs e)
        {
            _viewModel.SelectOptionTapped = true;
            _favouritesItem.OptionsLoader.CalledByAddToBag = false;
            _favouritesItem.OptionsLoader.CalledByFilterOutOfStockOptions = false;
            _favouritesItem.OptionsLoader.LoadAvailableOptions(_favouritesItem.ItemNumber).ConfigureAwait(false);
        }

         /// <summary>
         /// Dispatches on view id. Every handler ignores its sender and args, so placeholder values
         /// are passed.
         /// </summary>
         void View.IOnClickListener.OnClick(View view)
        {
            switch (view.Id)
            {
                case Resource.Id.addToBagButton:
                    AddToBagFromFavourites_Click(new object(), EventArgs.Empty);
                    break;
                case Resource.Id.removeButton:
                    RemoveItemFromFavourites_Click(new object(), EventArgs.Empty);
                    break;
                case Resource.Id.productImageView:
                    ProductImageView_Click(new object(), EventArgs.Empty);
                    break;
                case Resource.Id.textLabelDropDown:
                    SelectOption_Click(new object(), EventArgs.Empty);
                    break;
                case Resource.Id.editTextEmail:
                    ClearEmailAddressText_Click(new object(), EventArgs.Empty);
                    break;
                case Resource.Id.readMoreLabel:
                    ReadMoreLabel_Click(new object(), EventArgs.Empty);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// The collapsed limit of 2 matches the two-line threshold SetUpReadMoreLabel uses to
        /// decide whether this label appears.
        /// </summary>
        private void ReadMoreLabel_Click(object sender, EventArgs e)
        {
            if (!_isLegalWarningExpanded)
            {
                _legalWarning.SetMaxLines(Int32.MaxValue);
                _readMoreLabel.Text = _translationProvider.Translate("Hide");
                _isLegalWarningExpanded = true;
            }
            else
            {
                _legalWarning.SetMaxLines(2);
                _readMoreLabel.Text = _translationProvider.Translate("Read more");
                _isLegalWarningExpanded = false;
            }
        }

        /// <summary>
        /// Tapping the email field empties it.
        /// </summary>
        private void ClearEmailAddressText_Click(object sender, EventArgs e)
        {
            _emailAddressEditText.Text = string.Empty;
        }

        /// <summary>
        /// Syncs the index from the item's selected option before opening, so the dialog pre-checks
        /// the current size. Nothing opens until the option info has loaded.
        /// </summary>
        public void ShowPicker()
        {
            if (_favouritesItem.OptionsLoader.ItemOptionInfo != null)
            {
                _selectedOptionIndex = _favouritesItem.SelectedOptionIndex();
                UpdateSelectedButtonText();
                LoadSizeOptionAlertDialog();
            }
        }

        /// <summary>
        /// Runs only with checkout on. A chooser button opens the picker, and the method stops if
        /// no size is chosen. A later choice comes back through
        /// SizeOptionAlertDialog_ChoiceSelected, which calls this again when the loader was started
        /// by add-to-bag.
        /// </summary>
        public void DoAddToBag()
        {
            if (_clientSession.IsCheckoutEnabled)
            {
                // The button text is compared as shown on screen, so this only matches when it
                // reads exactly the translated "Choose Size".
                if (_addToBagButton.Text == _translationProvider.Translate("Choose Size"))
                {
                    ShowPicker();
                }
                // Both null and "-1" count as no size chosen.
                if (_favouritesItem.SelectedOptionCode() == null || _favouritesItem.SelectedOptionCode() == "-1")
                {
                    return; 
                }
                // The stock line is refreshed before the sold-out check, so the screen matches the
                // reason for stopping.
                SetUpStockStatusText();
                if (_viewModel.CompareSelectedStockOptionInformation("SoldOut") || _viewModel.CompareSelectedStockOptionInformation("SaleSoldOut"))
                {
                    return;
                }
                _addToBagFromFavouritesAction?.Invoke(_favouritesItem, _itemPosition);
            }
        }

        /// <summary>
        /// Keeps the button in submit mode and marks the field with the error border, leaving the
        /// entered text for correction.
        /// </summary>
        public void SubmitEmailAddressFailed()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                _invalidEmailText.Visibility = ViewStates.Visible;
                SetUpTitleForAddToBagButton(_translationProvider.Translate("SUBMIT EMAIL ADDRESS").ToUpper());
                _emailAddressEditText.SetBackgroundResource(Resource.Drawable.invalidborder);
            });
        }

        /// <summary>
        /// Replaces every notify-me input and the main button with the thank-you text, then hides
        /// the keyboard through the adapter callback.
        /// </summary>
        public void ShowThankYouMessage(bool resignResponder = false)
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                _thankYouText.Visibility = ViewStates.Visible;
                _emailAddressEditText.Visibility = ViewStates.Gone;
                _stockArrivingSoonText.Visibility = ViewStates.Gone;
                _addToBagButton.Visibility = ViewStates.Gone;
                _invalidEmailText.Visibility = ViewStates.Gone;
                _hideKeyBoardAction?.Invoke(); 
            });
        }

        /// <summary>
        /// Logged-out users get the email field. Logged-in users go straight to the thank-you
        /// state, which posts its own main-thread update.
        /// </summary>
        public void ShowSubmitEmailAddress()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                if (!_clientSession.IsLoggedIn)
                {
                    _stockArrivingSoonText.Visibility = ViewStates.Visible;
                    _emailAddressEditText.Visibility = ViewStates.Visible;
                    SetUpTitleForAddToBagButton(_translationProvider.Translate("SUBMIT EMAIL ADDRESS").ToUpper());
                }
                else
                {
                    ShowThankYouMessage();
                }
            });
        }

        /// <summary>
        /// Shows the "arriving soon" line and relabels the button "NOTIFY ME", and clears any
        /// earlier invalid-email message.
        /// </summary>
        public void ShowNotifyMeOptions(bool animate)
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                _addToBagButton.Visibility = ViewStates.Visible;
                _stockArrivingSoonText.Visibility = ViewStates.Visible;
                _invalidEmailText.Visibility = ViewStates.Gone;
                SetUpTitleForAddToBagButton(_translationProvider.Translate("NOTIFY ME").ToUpper());
            });
        }

        /// <summary>
        /// Only refreshes the stock line from the item's current selected option.
        /// </summary>
        public void UpdateSelectedOptionSize(string optionName)
        {
            SetUpStockStatusText();
        }

        /// <summary>
        /// The button text also serves as state: DoAddToBag compares it with the translated "Choose
        /// Size", and the tap handler passes it to the view model.
        /// </summary>
        public void SetUpTitleForAddToBagButton(string title)
        {
            _addToBagButton.Text = _translationProvider.Translate(title);
        }
    }
}
