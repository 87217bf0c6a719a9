using Android.OS;
using Android.Views;
using Android.Widget;
using TelmeZo.Extensions;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Extensions;

namespace Next.Droid.Fragments.BarcodeScanner
{
    /// <summary>
    /// Lets the user type the item number the scanner could not read (or chose not to scan); the
    /// number is looked up as a scanned one would be.
    /// </summary>
    public class BarcodeManualEntryFragment : BaseViewModelFragment<BarcodeManualEntryViewModel>
    {
        private readonly bool _manualEntryMode;

        public BarcodeManualEntryFragment(bool manualEntryMode)
        {
            _manualEntryMode = manualEntryMode;
        }

        protected override int LayoutResource => Resource.Layout.barcode_manual_entry;

        public override string Title => "Enter Item Number".Translate();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Chosen from the scanner, the screen only asks for the number; after a barcode that
            // could not be read, it says so first.
            view.FindViewById<TextView>(Resource.Id.BarcodeManualEntryMessage).Text = _manualEntryMode
                ? "Enter the 6 digit item number".Translate()
                : "Sorry, we could not read that barcode. Enter the 6 digit item number".Translate();
            var itemNumberText = view.FindViewById<EditText>(Resource.Id.BarcodeManualEntryEditText);
            var findButton = view.FindViewById<Button>(Resource.Id.BarcodeManualEntryButton);
            findButton.Text = "Find Item".Translate();
            findButton.Click += (sender, e) => BarcodeScannerViewModel.NavigateToNextPage(itemNumberText.Text).FireAndForget();
            return view;
        }
    }
}
