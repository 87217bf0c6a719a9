using AlmeTix.Shared.Models;

namespace TelmeZo.ViewModels
{
    /// <summary>The primary navigation bar: the departments of the app's navigation.</summary>
    public class NavigationViewModel : BaseViewModel
    {
        Navigation _navigation;

        public Navigation Navigation
        {
            get => _navigation;
            set { _navigation = value; OnPropertyChanged(); }
        }
    }
}
