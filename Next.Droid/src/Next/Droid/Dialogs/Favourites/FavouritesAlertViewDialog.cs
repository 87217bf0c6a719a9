using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Dialogs.Favourites
{
    /// <summary>
    /// The favourites alert: asks a guest to sign in to keep their favourites, says the list is
    /// full (with a way to it), or that favourites could not be updated. Every kind can be left
    /// with the dismiss cross or the continue button.
    /// </summary>
    public class FavouritesAlertViewDialog : Dialog
    {
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();

        public FavouritesAlertViewDialog(Activity activity, AlertType alertType)
            : base(activity)
        {
            SetContentView(Resource.Layout.favourites_alert_view);

            var headerTitle = FindViewById<TextView>(Resource.Id.FavouritesAlertHeaderTitle);
            var dismiss = FindViewById<ImageView>(Resource.Id.FavouritesAlertDismiss);
            var label = FindViewById<TextView>(Resource.Id.FavouritesAlertLabel);
            var description = FindViewById<TextView>(Resource.Id.FavouritesAlertDescription);
            var actionButton = FindViewById<Button>(Resource.Id.FavouritesAlertActionButton);
            var continueButton = FindViewById<Button>(Resource.Id.FavouritesAlertContinueButton);

            _viewStyleApplicator.ApplyStyle(FindViewById(Resource.Id.FavouritesAlertHeader), ControlStyleIds.FavouritesAlertHeaderBackgroundView);
            _viewStyleApplicator.ApplyStyle(FindViewById(Resource.Id.FavouritesAlertHeaderBorder), ControlStyleIds.FavouritesAlertHeaderBorderView);
            _viewStyleApplicator.ApplyStyle(dismiss, ControlStyleIds.FavouritesAlertDismissImageView);
            _viewStyleApplicator.ApplyStyle(FindViewById(Resource.Id.FavouritesAlertLabelView), ControlStyleIds.FavouritesAlertLabelView);
            _labelStyleApplicator.ApplyStyle(label, ControlStyleIds.FavouritesAlertLabel);
            _labelStyleApplicator.ApplyStyle(description, ControlStyleIds.FavouritesAlertDescriptionLabel);
            _buttonStyleApplicator.ApplyStyle(actionButton, ControlStyleIds.FavouritesSignInButton);
            _buttonStyleApplicator.ApplyStyle(continueButton, ControlStyleIds.FavouritesContinueAsGuestButton);

            headerTitle.Text = _stringProvider.FavouritesAlertBoxTitle;
            continueButton.Text = _stringProvider.FavouritesContinueShoppingTitle;
            dismiss.Click += (s, e) => Dismiss();
            continueButton.Click += (s, e) => Dismiss();

            switch (alertType)
            {
                case AlertType.SignInRegister:
                    label.Text = _stringProvider.FavouritesSaveTitle;
                    description.Text = _stringProvider.FavouritesSaveAlertTitle;
                    actionButton.Text = _stringProvider.FavouritesSaveAlertButtonTitle;
                    continueButton.Text = _stringProvider.FavouritesContinueAsGuestTitle;
                    actionButton.Click += (s, e) => DismissAndPublish(new MyAccountMessage(MyAccountMessageInstruction.Open));
                    break;
                case AlertType.FavouritesFull:
                    label.Text = _stringProvider.FavouritesFullAlertTitle;
                    description.Text = _stringProvider.FavouritesFullAlertDescription;
                    actionButton.Text = _stringProvider.FavouritesFullAlertButtonTitle;
                    actionButton.Click += (s, e) => DismissAndPublish(new FavouritesMessage());
                    break;
                default:
                    label.Text = _stringProvider.FavouritesErrorAlertTitle;
                    description.Text = _stringProvider.FavouritesErrorAlertDescription;
                    actionButton.Visibility = ViewStates.Gone;
                    break;
            }
        }

        private void DismissAndPublish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            Dismiss();
            _messengerHub.PublishAsync(message);
        }
    }
}
