/*
 * Declares a view model that adds only an empty constructor to BaseViewModel.
 */
namespace TelmeZo.ViewModels
{
    public class BarcodeManualEntryViewModel : BaseViewModel
    {
        public BarcodeManualEntryViewModel()
        {
        }
    }
}
