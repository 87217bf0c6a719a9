/*
 * Shows the fabric chosen for a sofa, bed or chair and lets the user order a free swatch of it.
 * OnCreateView finds the views, fills them from SBCDataContext, styles them, and then wires the
 * swatch button. A click shows a spinner, disables the button and asks the data context to order
 * the swatch. While the fragment is resumed it watches the session's PropertyChanged. When
 * BagUpdateInProgress turns false it opens the add-to-bag popover, and that popover's success or
 * failure fades the spinner out and re-enables the button.
 */
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using TelmeZo.DataContext;
using TelmeZo.Extensions;
using TelmeZo.Models;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using Xamarin.Essentials;

namespace Next.Droid.Fragments.SofaBedChairs
{
    /// <summary>
    /// Acts as its own click listener for the swatch button and its own animation listener for the
    /// spinner fade-out.
    /// </summary>
    public class SBCFabricInfoFragment : BaseFragment, View.IOnClickListener, Animation.IAnimationListener
    {
        /// <summary>
        /// Services are resolved from the container when the fragment is constructed, so they must
        /// already be registered by then.
        /// </summary>
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly IFontProvider _fontProvider = Ioc.Default.GetRequiredService<IFontProvider>();
        private ImageView SofaImageViewAsync;
        private ImageView SwatchImageViewAsync;
        private TextView FabricNameTextView;
        private TextView FabricColourTextView;
        private TextView PriceTextView;
        private TextView DeliveryTextView;
        private TextView MultilineDescriptionTextView;
        private TextView OrderSwatchTextView;
        private View OrderSwatchView;
        private Platform.Controls.NextLoadingSpinnerView OrderSwatchLoadingSpinner;

        protected override int LayoutResource => Resource.Layout.SBC_Fabric_Storage_Info_Layout;

        public SBCFabricInfoFragment()
        {
            // These are set in the constructor so the base fragment already has them when it shows
            // the fragment: the primary navigation is hidden, and the card slides up on entry and
            // down on exit.
            HidePrimaryNavigation = true;
            AnimationResource = Resource.Animation.card_slide_in_up;
            ExitAnimationResource = Resource.Animation.card_slide_out_down;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Must run before UpdateUI and SetOnClickListener, which use these fields and would
            // otherwise hit null references.
            SetViewReferencees(view);
            UpdateUI();
            OrderSwatchView.SetOnClickListener(this);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Paired with the removal in OnPause, so the handler runs only while the fragment is
            // in the foreground. Each resume adds it once, and each pause removes it again.
            ClientSession.Current.CurrentSession.PropertyChanged += LaunchConfirmationPopUp;
        }

        public override void OnPause()
        {
            base.OnPause();
            ClientSession.Current.CurrentSession.PropertyChanged -= LaunchConfirmationPopUp;
        }

        private void SetViewReferencees(View view)
        {
            SofaImageViewAsync = view.FindViewById<ImageView>(Resource.Id.sbc_fabric_info_sofa_image);
            FabricNameTextView = view.FindViewById<TextView>(Resource.Id.sbc_fabric_info_fabric_name);
            FabricColourTextView = view.FindViewById<TextView>(Resource.Id.sbc_fabric_info_fabric_color);
            PriceTextView = view.FindViewById<TextView>(Resource.Id.sbc_fabric_info_total_price);
            DeliveryTextView = view.FindViewById<TextView>(Resource.Id.sbc_fabric_info_supplier_estimated_lead_time);
            MultilineDescriptionTextView = view.FindViewById<TextView>(Resource.Id.sbc_fabric_info_multiline_description);
            OrderSwatchTextView = view.FindViewById<TextView>(Resource.Id.sbc_fabric_info_order_swatch_text);
            SwatchImageViewAsync = view.FindViewById<ImageView>(Resource.Id.sbc_fabric_info_swatch_image);
            OrderSwatchView = view.FindViewById<View>(Resource.Id.sbc_fabric_info_order_swatch);
            OrderSwatchLoadingSpinner = view.FindViewById<Platform.Controls.NextLoadingSpinnerView>(Resource.Id.sbc_fabric_info_order_swatch_loading);
        }

        public void UpdateUI()
        {
            // Content must be non-null here, because it is read without ?. here and again further
            // down. If there is no primary image, Glide is given an empty string.
            string image = SBCDataContext.Current.Content.PrimaryImagery?.FirstOrDefault()?.Image ?? "";
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(image).Into(SofaImageViewAsync);

            FabricNameTextView.Text = SBCDataContext.Current.Content?.SelectedItem?.Fabric ?? "";
            FabricColourTextView.Text = SBCDataContext.Current.Content?.SelectedItem?.Colour ?? "";
            // A missing price becomes 0, so the formatted zero price in the session currency is
            // shown rather than blank text.
            PriceTextView.Text = ClientSession.Current.ContentConfig.Currency.FormattedPrice(SBCDataContext.Current?.Content?.SelectedItem?.Price ?? 0) ?? "";
            // Only the prefix is translated. A missing DeliveryDesc yields the translated
            // "Delivered in" followed by " N/A".
            DeliveryTextView.Text = "Delivered in".Translate() + " " + (SBCDataContext.Current.Content?.SelectedItem?.DeliveryDesc ?? "N/A");
            // SelectedItem is dereferenced directly, so UpdateUI expects a selected item to exist.
            // Only a null SwatchDescription falls back to an empty string.
            MultilineDescriptionTextView.Text = SBCDataContext.Current.Content.SelectedItem.SwatchDescription ?? "";
            OrderSwatchTextView.Text = "Order this swatch for FREE".Translate();

            // Takes the thumbnail of the first ItemImagery entry whose key is
            // "SideTabSwatchImage". If no entry matches, the empty URL leaves Glide with nothing
            // to load.
            string urlString = SBCDataContext.Current.Content.ItemImagery.Find(x => x.Key == "SideTabSwatchImage")?.ImageThumb ?? "";
            var listener = new GenericGlideRequestListener();
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(urlString).Listener(listener).Into(SwatchImageViewAsync);

            // Styling runs after the text is assigned, so the font, size and colour apply to the
            // final content.
            ApplyStyling();
        }

        public void OnClick(View v)
        {
            // The swatch view is the only view that registers this fragment as its click listener.
            if (v.Id == OrderSwatchView.Id)
            {
                // show spinner, order swatch then show order confirmation
                Animation animation = new AlphaAnimation(0f, 1f);
                animation.Interpolator = new AccelerateInterpolator();
                animation.Duration = Resources.GetInteger(Resource.Integer.animation_duration_short);
                animation.RepeatCount = 0;
                // The spinner is made visible before the alpha animation so that the 0-to-1 fade
                // is actually seen.
                OrderSwatchLoadingSpinner.Visibility = ViewStates.Visible;
                OrderSwatchLoadingSpinner.StartAnimation(animation);
                // Detaching the listener blocks repeat orders while one is in progress.
                // AddToBagComplete attaches it again.
                OrderSwatchView.SetOnClickListener(null);

                // Nothing is awaited here. The follow-up happens in LaunchConfirmationPopUp, which
                // reacts when the session reports that its bag update has ended.
                SBCDataContext.Current.OrderSwatch();
            }
        }

        private void ApplyStyling()
        {
            // Name and colour use Medium 16. Price, delivery and description use Regular 14. The
            // swatch button is a paper-coloured box with a 22 corner radius and a 1-wide
            // secondary-colour border, and its label uses Bold 14.
            _labelStyleApplicator.ApplyStyle(FabricNameTextView,
                 new AlmeTix.Shared.Models.Styles.LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Medium), 16.0f, color: _colorResources.TextPrimaryColor));
            _labelStyleApplicator.ApplyStyle(FabricColourTextView,
                 new AlmeTix.Shared.Models.Styles.LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Medium), 16.0f, color: _colorResources.TextPrimaryColor));
            _labelStyleApplicator.ApplyStyle(PriceTextView,
                 new AlmeTix.Shared.Models.Styles.LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14.0f, color: _colorResources.TextPrimaryColor));
            _labelStyleApplicator.ApplyStyle(DeliveryTextView,
                 new AlmeTix.Shared.Models.Styles.LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14.0f, color: _colorResources.TextPrimaryColor));
            _labelStyleApplicator.ApplyStyle(MultilineDescriptionTextView,
                 new AlmeTix.Shared.Models.Styles.LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14.0f, color: _colorResources.TextPrimaryColor));
            _viewStyleApplicator.ApplyStyle(OrderSwatchView,
                new AlmeTix.Shared.Models.Styles.ViewControlStyle(_colorResources.BackgroundPaperColor,cornerRadius: new Xamarin.Forms.CornerRadius(22), borderColor: _colorResources.SecondaryMainColor, borderThickness: 1));
            _labelStyleApplicator.ApplyStyle(OrderSwatchTextView,
                                 new AlmeTix.Shared.Models.Styles.LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Bold), 14.0f, color: _colorResources.TextPrimaryColor));
        }

        /// <summary>
        /// checks to see if we have finished requesting to add a swatch, then starts the confirmation model logic and popover
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event data</param>
        private void LaunchConfirmationPopUp(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Fires only on the transition of BagUpdateInProgress to false. Changes to other
            // properties, and the change to true, are ignored.
            if (e.PropertyName == "BagUpdateInProgress" && !ClientSession.Current.CurrentSession.BagUpdateInProgress)
            {
                // If any link in the chain is null, ?. yields a null sku. Otherwise the swatch
                // item number's ToString() text is used.
                var sku = SBCDataContext.Current?.Content?.SelectedItem?.SwatchItemNumber.ToString();
                var swatchCode = SBCDataContext.Current?.Content?.SelectedItem?.SwatchOptionCode;

                // The popover needs both values. When either is null or empty, no popover opens
                // and AddToBagComplete is not called from here.
                if (!string.IsNullOrEmpty(sku) && !string.IsNullOrEmpty(swatchCode))
                {
                    // A new helper is built on each qualifying change. Success and failure both
                    // call AddToBagComplete, so the spinner and the button are restored either
                    // way.
                    var addToBagPopoverHelper = new AddToBagPopoverHelper(this);
                    addToBagPopoverHelper.AddToBagCompleteDelegate += AddToBagComplete;
                    addToBagPopoverHelper.AddToBagFailedDelegate += AddToBagComplete;
                    addToBagPopoverHelper.ShowPopover(sku, swatchCode);
                }
            }
        }

        /// <summary>
        /// Mirrors OnClick: the fade now runs from 1 to 0, and this fragment listens for its end so
        /// the spinner can be hidden.
        /// </summary>
        public void AddToBagComplete()
        {
            // stop showing spinner
            Animation animation = new AlphaAnimation(1f, 0f);
            animation.SetAnimationListener(this);
            animation.Interpolator = new AccelerateInterpolator();
            animation.Duration = Resources.GetInteger(Resource.Integer.animation_duration_short);
            animation.RepeatCount = 0;
            OrderSwatchLoadingSpinner.StartAnimation(animation);
            OrderSwatchView.SetOnClickListener(this);
        }

        public void OnAnimationEnd(Animation animation)
        {
            // An alpha animation does not change visibility by itself. Setting Gone here takes the
            // faded spinner out of the layout.
            OrderSwatchLoadingSpinner.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Required by Animation.IAnimationListener; no action is needed on repeat or start.
        /// </summary>
        public void OnAnimationRepeat(Animation animation)
        {

        }

        public void OnAnimationStart(Animation animation)
        {

        }
    }
}
