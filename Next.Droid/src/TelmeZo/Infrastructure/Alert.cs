/*
 * Shows a modal dialog on the current activity with a translated OK button and, when asked, a
 * translated Cancel button, and reports which one was pressed to an optional callback: true for
 * OK, false for Cancel. Show only forwards to DisplayAlert. DisplayAlert resolves the translation
 * provider from the container on every call, builds the dialog, and then creates and shows it.
 */
using System;
using Android.Content;
using AndroidX.AppCompat.App;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using Xamarin.Essentials;

namespace TelmeZo.Infrastructure
{
    public class Alert
    {
        public static void Show(string title, string message, bool showCancelButton = false, Action<bool> alertDismissedAction = null)
        {
            DisplayAlert(title, message, showCancelButton, alertDismissedAction);
        }

        private static void DisplayAlert(string title, string message, bool showCancelButton, Action<bool> alertDismissedAction){

            // GetRequiredService throws if no ITranslationProvider is registered, so the dialog is
            // never built in that case.
            var _translator = Ioc.Default.GetRequiredService<ITranslationProvider>();

            var alert = new AlertDialog.Builder(Platform.CurrentActivity);

            alert.SetTitle(title)
                .SetMessage(message);

            alert.SetPositiveButton(_translator.Translate("OK"), (sender, e) => {
                var dialog = sender as AlertDialog;
                // The callback runs only after the dialog has been dismissed, and only when the
                // sender is an AlertDialog.
                if (dialog == null) return;

                dialog.Dismiss();
                                   
                alertDismissedAction?.Invoke(true);
            });

            if (showCancelButton)
            {
                alert.SetNegativeButton(_translator.Translate("Cancel"), (sender, e) => {
                    var dialog = sender as AlertDialog;
                    if (dialog == null) return;

                    dialog.Dismiss();
                    alertDismissedAction?.Invoke(false);
                    });
            }

            alert.Create().Show();
        }
    }
}
