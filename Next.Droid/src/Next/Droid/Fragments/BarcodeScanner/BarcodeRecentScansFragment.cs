using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelmeZo.Extensions;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Extensions;

namespace Next.Droid.Fragments.BarcodeScanner
{
    /// <summary>
    /// Lists the products of the recently scanned barcodes; choosing one opens its product page.
    /// </summary>
    public class BarcodeRecentScansFragment : BaseViewModelFragment<BarcodeRecentScansViewModel>
    {
        protected override int LayoutResource => Resource.Layout.barcode_recent_scans;

        public override string Title => "Recently Scanned".Translate();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var listView = view.FindViewById<ListView>(Resource.Id.BarcodeRecentScansListView);
            listView.ItemClick += (sender, e) => ViewModel.NavigateToProductPage(ViewModel.GetStyleAtPosition(e.Position)?.Target).FireAndForget();
            LoadRecentScansAsync(listView).FireAndForget();
            return view;
        }

        private async Task LoadRecentScansAsync(ListView listView)
        {
            await ViewModel.GetItemsFromCache();
            var names = Enumerable.Range(0, ViewModel.StylesCount).Select(position => ViewModel.GetStyleAtPosition(position).Name).ToList();
            Activity?.RunOnUiThread(() => listView.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, names));
        }
    }
}
