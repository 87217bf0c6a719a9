using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelmeZo.Extensions;
using TelmeZo.ViewModels.ShoppingListViewModels;
using AlmeTix.Shared.Enumerations;

namespace Next.Droid.Adapters.Favourites.Phone
{
    /// <summary>
    /// A notice row of the favourites list: the translated message of its notification type
    /// (the page view model is taken as the adapter passes it; the notice needs nothing of it).
    /// </summary>
    public class FavouritesNotificationViewHolder : RecyclerView.ViewHolder
    {
        private readonly TextView _notificationText;

        public FavouritesNotificationViewHolder(View itemView, FavouritesPageViewModel favouritesPageViewModel) : base(itemView)
        {
            _notificationText = itemView.FindViewById<TextView>(Resource.Id.notification_text);
        }

        public void NotificationInitViewHolder(FavouritesNotificationType notificationType)
        {
            _notificationText.Text = (notificationType switch
            {
                FavouritesNotificationType.OutOfStockItem => "One or more of your favourites is out of stock.",
                FavouritesNotificationType.ItemsSoldSeparately => "Items in a set are sold separately.",
                FavouritesNotificationType.ConfirmEditsQuestion => "Would you like to save your changes?",
                _ => string.Empty,
            }).Translate();
        }
    }
}
