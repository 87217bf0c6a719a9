using System.Windows.Input;
using AlmeTix.Shared.ObjectModel;

namespace AlmeTix.Shared.AddToBagNotification
{
    /// <summary>
    /// Binding context of the pop-up content the forms view provider makes for this type.
    /// </summary>
    public class AddToBagNotificationViewModel : ObservableObject
    {
        private AddToBagNotificationDetails _notification;
        public AddToBagNotificationDetails Notification
        {
            get => _notification;
            set => SetProperty(ref _notification, value);
        }

        public ICommand ViewBagCommand { get; set; }

        public ICommand CheckoutCommand { get; set; }
    }
}
