/*
 * Defines the entries of a navigation drawer and a RecyclerView adapter that shows them. Each
 * entry names the layout it is drawn with, and the adapter uses that layout resource id as the
 * view type. Creating a holder therefore just inflates the view type, and binding hands the entry
 * at that position to the holder's Update.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;

namespace Next.Droid
{
    public class NavigationDrawerMenuItem
    {
        public enum ItemId
        {
            MyAccount,
            Shop,
            Favourites,
            StoreLocator,
            OrderTracking,
            BarcodeScanner,
            Divider,
            HelpFaq,
            HelpTermsAndConditions,
            HelpSecurityAndPrivacyPolicy,
            HelpContactUs,
            RateThisApp,
            AppSettings,
            CountryRegion,
            ChangePin,
            Header,
            Help,
            PushNotifications
        }

        public NavigationDrawerMenuItem.ItemId Id { get; set; }
        public string Text { get; set; }
        public string ContentDescription { get; set; }
        public string AccessibilityId { get; set; }
        public int LayoutResourceId { get; set; }
        public Action<NavigationDrawerMenuItem> OnClick { get; set; }
        public int DrawableResourceId { get; set; }
        public string ImageUrl { get; set; }

        /// <summary>
        /// The resourceKey argument is stored as AccessibilityId. A drawableResourceId of 0 and an
        /// imageUrl of null are the defaults for an entry that has neither.
        /// </summary>
        public NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId id, string text, int layoutResourceId, Action<NavigationDrawerMenuItem> onClick, int drawableResourceId = 0, string imageUrl = null, string resourceKey = null)
        {
            this.Id = id;
            this.Text = text;
            this.LayoutResourceId = layoutResourceId;
            this.OnClick = onClick;
            this.DrawableResourceId = drawableResourceId;
            this.ImageUrl = imageUrl;
            this.AccessibilityId = resourceKey;
        }
    }

    public class NavigationDrawerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Holds the caller's list itself rather than a copy, so changes to it appear on the next
        /// bind, though RecyclerView still has to be notified of them.
        /// </summary>
        public List<NavigationDrawerMenuItem> menuItems;

        public override int ItemCount
        {
            get { return this.menuItems.Count; }
        }

        public NavigationDrawerAdapter(List<NavigationDrawerMenuItem> menuItems)
        {
            this.menuItems = menuItems;
        }

        /// <summary>
        /// Using the layout id as the view type gives each distinct layout its own holder pool and
        /// lets OnCreateViewHolder inflate viewType directly. LayoutResourceId must therefore be a
        /// valid layout resource.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return this.menuItems[position].LayoutResourceId;
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new NavigationDrawerViewHolder(LayoutInflater.From(parent.Context).Inflate(viewType, parent, false));
        }

        /// <summary>
        /// Holders reaching this method come from OnCreateViewHolder, so the cast finds a
        /// NavigationDrawerViewHolder.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as NavigationDrawerViewHolder).Update(this.menuItems[position]);
        }
    }
}
