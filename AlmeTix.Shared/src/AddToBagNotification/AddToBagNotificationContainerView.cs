using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.AddToBagNotification
{
    /// <summary>
    /// Overlay that shows the add-to-bag pop-up when Notification is set, for the notification's
    /// Duration, then hides and clears it. The pop-up's buttons hide it and run the bound commands.
    /// </summary>
    public class AddToBagNotificationContainerView : ContentView
    {
        private readonly AddToBagNotificationViewModel _notificationViewModel;

        public AddToBagNotificationDetails Notification
        {
            get => (AddToBagNotificationDetails)GetValue(NotificationProperty);
            set => SetValue(NotificationProperty, value);
        }

        public ICommand ViewBagCommand
        {
            get => (ICommand)GetValue(ViewBagCommandProperty);
            set => SetValue(ViewBagCommandProperty, value);
        }

        public ICommand CheckoutCommand
        {
            get => (ICommand)GetValue(CheckoutCommandProperty);
            set => SetValue(CheckoutCommandProperty, value);
        }

        public AddToBagNotificationContainerView()
        {
            _notificationViewModel = new AddToBagNotificationViewModel
            {
                ViewBagCommand = new RelayCommand(() => HideThen(ViewBagCommand)),
                CheckoutCommand = new RelayCommand(() => HideThen(CheckoutCommand))
            };
            Content = Ioc.Default.GetRequiredService<IFormsViewProvider>().CreateView(typeof(AddToBagNotificationViewModel));
            Content.BindingContext = _notificationViewModel;

            IsVisible = false;
            InputTransparent = true;
            CascadeInputTransparent = false;
        }

        private void HideThen(ICommand command)
        {
            HideNotification();
            command?.Execute(null);
        }

        private void ShowNotification()
        {
            var notification = Notification;
            if (notification is null)
            {
                return;
            }

            _notificationViewModel.Notification = notification;
            IsVisible = true;
            Device.StartTimer(TimeSpan.FromMilliseconds(notification.Duration), () =>
            {
                // A newer notification restarts its own timer; this one only hides its own.
                if (Notification == notification)
                {
                    HideNotification();
                }
                return false;
            });
        }

        private void HideNotification()
        {
            IsVisible = false;
            Notification = null;
        }

        public static readonly BindableProperty NotificationProperty =
            BindableProperty.Create(
                nameof(Notification),
                typeof(AddToBagNotificationDetails),
                typeof(AddToBagNotificationContainerView),
                default(AddToBagNotificationDetails),
                BindingMode.TwoWay,
                propertyChanged: (bindable, value, newValue) => ((AddToBagNotificationContainerView)bindable).ShowNotification());

        public static readonly BindableProperty ViewBagCommandProperty =
            BindableProperty.Create(nameof(ViewBagCommand), typeof(ICommand), typeof(AddToBagNotificationContainerView));

        public static readonly BindableProperty CheckoutCommandProperty =
            BindableProperty.Create(nameof(CheckoutCommand), typeof(ICommand), typeof(AddToBagNotificationContainerView));
    }
}
