/*
 * Shows one inbox message as a list row and is reused for many messages as the list scrolls. The
 * constructor looks up the child views once and hooks the row tap, and ApplyStyles sets colors and
 * label styles once. Update rewrites the text, read dot and image each time the row is bound. The
 * last bound message is kept so that a tap can hand it to the open action.
 */
using System;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Resource.Drawable;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using Xamarin.Essentials;
using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;
using Resource = Next.Droid.Resource;
using AlmeTix.Shared.Models.Styles;
using AlertDialog = Android.App.AlertDialog;

namespace Next.Droid.Fragments.AppInbox
{
    public class AppInboxViewHolder : RecyclerView.ViewHolder
    {
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly TextView _receivedTime;
        private readonly TextView _appInboxItemTitle;
        private readonly TextView _appInboxItemSubHeader;
        private readonly View _appInboxItemSeparator;
        private readonly ConstraintLayout _appInboxLayout;
        private readonly ImageView _image;
        private readonly View _readDot;
        private readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        private ExponeaAppInboxMessage _message;
        private readonly Action<ExponeaAppInboxMessage> _openMessageAction;

        /// <summary>
        /// Null until Update has run at least once.
        /// </summary>
        public string ExponeaId => _message?.Id;

        public AppInboxViewHolder(View itemView, Action<ExponeaAppInboxMessage> openMessageAction) : base(itemView)
        {
            _appInboxItemTitle = itemView.FindViewById<TextView>(Resource.Id.appInboxItemTitle);
            _appInboxItemSeparator = itemView.FindViewById<View>(Resource.Id.appInboxItemSeparator);
            _appInboxLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.appInboxLayout);
            _appInboxItemSubHeader = itemView.FindViewById<TextView>(Resource.Id.appInboxItemSubHeader);
            _receivedTime = itemView.FindViewById<TextView>(Resource.Id.appInboxItemReceivedAt);
            _image = itemView.FindViewById<ImageView>(Resource.Id.appInboxItemImage);
            _readDot = itemView.FindViewById<View>(Resource.Id.appInboxReadDot);
            _openMessageAction = openMessageAction;

            itemView.Click += Item_Click;
        }

        /// <summary>
        /// Every field is overwritten, because a recycled holder may still show an earlier message;
        /// the dot is visible only for unread messages.
        /// </summary>
        public void Update(ExponeaAppInboxMessage message)
        {
            _message = message;
            _readDot.Visibility = message.IsRead ? ViewStates.Gone : ViewStates.Visible;
            _receivedTime.Text = message.DisplayTime;
            _appInboxItemTitle.Text = message.Title;
            _appInboxItemSubHeader.Text = message.SubHeader;
            // Glide loads the image asynchronously into the ImageView with a 150 ms cross-fade;
            // the grey background set in ApplyStyles sits behind it.
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                .Load(message.Image)
                .Transition(DrawableTransitionOptions.WithCrossFade(150))
                .Into(_image);
        }

        public void ApplyStyles()
        {
            _image.SetBackgroundColor(ColorExtensions.ToAndroid(_colorResources.Grey200Color));
            // The dot's existing background drawable is tinted rather than replaced, so it keeps
            // its drawable and takes the primary color.
            _readDot.Background.SetTint((int)ColorExtensions.ToAndroid(_colorResources.PrimaryMainColor));
            _androidLabelStyleApplicator.ApplyStyle(_receivedTime, ControlStyleIds.InboxCellTimeLabel);
            _receivedTime.SetTextColor(ColorExtensions.ToAndroid(_colorResources.TextSecondaryColor));
            _androidLabelStyleApplicator.ApplyStyle(_appInboxItemTitle, ControlStyleIds.InboxCellTitleLabel);
            _appInboxItemTitle.SetTextColor(ColorExtensions.ToAndroid(_colorResources.TextPrimaryColor));
            _androidLabelStyleApplicator.ApplyStyle(_appInboxItemSubHeader, ControlStyleIds.InboxCellSubHeaderLabel);
            _appInboxItemSubHeader.SetTextColor(ColorExtensions.ToAndroid(_colorResources.TextPrimaryColor));
            _appInboxLayout.SetBackgroundColor(ColorExtensions.ToAndroid(_colorResources.BackgroundPaperColor));
            _appInboxItemSeparator.SetBackgroundColor(ColorExtensions.ToAndroid(_colorResources.OtherDividerColor));
        }

        /// <summary>
        /// The dot is hidden at once so the row looks read without waiting for a rebind; the next
        /// Update sets it again from message.IsRead. A tap before any Update passes null to the
        /// action.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            _readDot.Visibility = ViewStates.Gone;
            _openMessageAction.Invoke(_message);
        }
    }
}
