/*
 * Binds one gift banner row in the shopping bag list. The constructor finds the row's views,
 * styles both labels, sets the icon, button and container backgrounds, and registers the holder as
 * the button's click listener. SetupViewHolder then copies a cell item's texts and command in.
 * OnClick runs that command when the button is tapped. The stored command is the only field that
 * changes between bindings, so the latest bound item decides what a tap does.
 */
using System;
using System.Windows.Input;

using Android.Widget;

using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

using Microsoft.Extensions.DependencyInjection;

using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.ShoppingBag;

using static AndroidX.RecyclerView.Widget.RecyclerView;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Shared.Resources;

using View = Android.Views.View;

namespace AlmeTix.Android.ShoppingBag
{
    public class GiftBannerViewHolder : ViewHolder, View.IOnClickListener
    {
        private readonly TextView _giftBannerDescription;
        private readonly TextView _giftBannerButton;
        private readonly ImageView _giftBannerIcon;
        private readonly ConstraintLayout _giftBannerContainer;
        private ICommand _giftBannerButtonCommand;

        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Shared.Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IColorResources _colorResources = Shared.Ioc.Default.GetRequiredService<IColorResources>();

        /// <summary>
        /// This runtime wrapping constructor sets none of the view or command fields.
        /// </summary>
        public GiftBannerViewHolder(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public GiftBannerViewHolder(View itemView) : base(itemView)
        {
            _giftBannerDescription = itemView.FindViewById<TextView>(Resource.Id.GiftBannerText);
            _giftBannerButton = itemView.FindViewById<TextView>(Resource.Id.GiftBannerButton);
            _giftBannerIcon = itemView.FindViewById<ImageView>(Resource.Id.GiftBannerIcon);
            _giftBannerContainer = itemView.FindViewById<ConstraintLayout>(Resource.Id.GiftBannerContainer);

            _labelStyleApplicator.ApplyStyle(_giftBannerDescription, "BagGiftBannerDescriptionLabel");
            _labelStyleApplicator.ApplyStyle(_giftBannerButton, "BagGiftBannerLabel");

            // The icon drawable is found by name in the app's package at run time, while the
            // button uses a compiled resource ID.
            _giftBannerIcon.SetBackground(ContextCompat.GetDrawable(itemView.Context, itemView.Context.Resources.GetIdentifier("gift_banner_icon", "drawable", itemView.Context.PackageName)));
            _giftBannerButton.SetBackground(ContextCompat.GetDrawable(itemView.Context, Resource.Drawable.rounded_corner));
            // The shared color is converted to an Android color before it is applied.
            _giftBannerContainer.SetBackgroundColor(_colorResources.DefaultTintColor.ToAndroid());

            _giftBannerButton.SetOnClickListener(this);
        }

        public void SetupViewHolder(GiftBannerCellItem giftBannerCellItem)
        {
            // A null item leaves the row showing the text and command from its previous binding.
            if (giftBannerCellItem is null)
            {
                return;
            }

            _giftBannerDescription.Text = giftBannerCellItem.Text ?? string.Empty;
            _giftBannerButton.Text = giftBannerCellItem.ButtonText ?? string.Empty;

            // The command is stored rather than attached to the view, so each rebind replaces what
            // the next tap runs.
            _giftBannerButtonCommand = giftBannerCellItem.Command;
        }

        public void OnClick(View v)
        {
            // The ID check matters because the holder itself is the listener, and only the button
            // registers it.
            if (v.Id == _giftBannerButton.Id)
            {
                // The command runs with a null parameter, and CanExecute is not consulted. Before
                // any item is bound, the field is still null.
                _giftBannerButtonCommand.Execute(null);
            }
        }
    }
}
