/*
 * Binds a dismissible notification banner row in a RecyclerView. The constructor looks up the
 * text, close button, layout and side indicator views once, tints the layout and indicator with
 * the info colours from IColorResources, and styles the text. SetUpNotificationCell fills in the
 * translated message, shows or hides the close button and stores the callback. OnClick forwards
 * close button taps to whichever callback the latest SetUpNotificationCell call stored.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Resources;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Adapters.PersonalisedItem
{
    public class CustomItemBannerViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public CustomItemBannerViewHolder(View itemView) : base(itemView)
        {
            // Locate and cache view references:
            NotificationTextView = itemView.FindViewById<TextView>(Next.Droid.Resource.Id.notification_text);
            CloseButton = itemView.FindViewById<ImageView>(Next.Droid.Resource.Id.close_button);
            ViewLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.view_layout);
            SideIndicator = itemView.FindViewById<View>(Next.Droid.Resource.Id.side_indicator);
            // The service fields declared below are set by their initializers, which C# runs
            // before the constructor body, so they can already be used here.
            ViewLayout.SetBackgroundColor(_colorResources.InfoBackgroundColor.ToAndroid());
            SideIndicator.SetBackgroundColor(_colorResources.InfoMainColor.ToAndroid());
            _labelStyleApplicator.ApplyStyle(NotificationTextView, "BagItemNotifiactionLabel");

        }

        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        public ConstraintLayout ViewLayout { get; set; }
        public TextView NotificationTextView { get; set; }
        public ImageView CloseButton { get; set; }
        public View SideIndicator { get; set; }
        public Action CloseButtonPressed { get; set; } 
        public bool HasItems = false;
        
        /// <summary>
        /// Each call replaces the stored callback, so a recycled holder does not call the action of
        /// a row it showed earlier. Passing no action makes a close tap do nothing.
        /// </summary>
        public void SetUpNotificationCell(string notificationMessage, bool hasCloseButton = false, Action CloseAction = null)
        {
            NotificationTextView.Text = notificationMessage.Translate();
            // Hides the button when hasCloseButton is false and shows it again when it is
            // true.
            if(!hasCloseButton)
                RemoveCloseButton();
            else
                CloseButton.Visibility = ViewStates.Visible;

            CloseButtonPressed = CloseAction;
            // The holder acts as its own listener, and OnClick reads CloseButtonPressed when the
            // tap happens rather than when it is registered.
            CloseButton.SetOnClickListener(this);
        }

        void RemoveCloseButton()
        {
            CloseButton.Visibility = ViewStates.Gone;
        }

        public void OnClick(View v)
        {
            // Only a view with the close button's id triggers the callback, and a null callback is
            // skipped.
            if (v.Id == Resource.Id.close_button)
            {
                CloseButtonPressed?.Invoke();
            }
        }
    }
}
