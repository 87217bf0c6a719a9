/*
 * Builds the footer row of the sale clearance results. Unless the row is a dummy spacer, its text
 * is a translated "Last Updated" label, the last-updated value and the disclaimer, with HTML
 * line-break tags turned into newlines.
 */
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Controls;
using TelmeZo.Extensions;
using TelmeZo.Models;
using System;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using static Xamarin.Essentials.Permissions;
using Object = Java.Lang.Object;
using TextView = Android.Widget.TextView;

namespace Next.Droid.Adapters.SaleClearance
{
    public class SaleClearanceResultsFooterViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Constructor the Java runtime calls when it wraps an existing native view holder.
        /// </summary>
        public SaleClearanceResultsFooterViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
        public SaleClearanceResultsFooterViewHolder(View view, Context context, SearchSearchConfiguration searchConfig, bool dummySpace = false) : base(view)
        {
            // With dummySpace set, the inflated view is kept as it is and only takes up space.
            if (!dummySpace)
            {
                var footerTextView = view.FindViewById<Platform.Controls.TextViewWithCustomFont>(Resource.Id.footer_text);

                if (searchConfig != null)
                {
                    // For example, a disclaimer of "A<br/>B" becomes "A\nB". A null disclaimer
                    // makes the ?. chain null, and concatenating null adds nothing, so the text
                    // ends after the two newlines.
                    footerTextView.Text = "Last Updated".Translate() + ": " +
                    searchConfig.LastUpdated + "\n\n" +
                    searchConfig.Disclaimer?.Replace("<br>", "\n").Replace("<br/>", "\n").Replace("<br />", "\n");
                }
            }
        }
    }
}
