using Android.OS;
using Android.Views;
using Android.Widget;
using TelmeZo.Extensions;

namespace Next.Droid.Fragments.BarcodeScanner
{
    /// <summary>
    /// Tells the user the scanned item was not found; scanning again goes back to the scanner.
    /// </summary>
    public class BarcodeNotFoundFragment : BaseFragment
    {
        protected override int LayoutResource => Resource.Layout.barcode_not_found;

        public override string Title => "Item Not Found".Translate();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            view.FindViewById<TextView>(Resource.Id.BarcodeNotFoundMessage).Text = "Sorry, we could not find this item".Translate();
            var scanAgainButton = view.FindViewById<Button>(Resource.Id.BarcodeNotFoundScanAgainButton);
            scanAgainButton.Text = "Scan Again".Translate();
            scanAgainButton.Click += (sender, e) => Activity?.OnBackPressed();
            return view;
        }
    }
}
