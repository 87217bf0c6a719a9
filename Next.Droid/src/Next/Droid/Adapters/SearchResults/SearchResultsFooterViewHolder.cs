/*
 * Builds the search results footer entirely in code, as a card view holding a relative layout. One
 * constructor adds only an empty container. The other adds a white, padded container holding the
 * footer text, with padding that depends on the column layout.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Controls;
using TelmeZo.Enumerations;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using static AlmeTix.Shared.Helpers.Numerics;

namespace Next.Droid.Adapters.SearchResults
{
    public class SearchResultsFooterViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Constructor the Java runtime calls when it wraps an existing native view holder.
        /// </summary>
        protected SearchResultsFooterViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
        /// <summary>
        /// Field initialisers run before either constructor body, so the converter is ready in
        /// both.
        /// </summary>
        private readonly IPixelDipConverterProvider _pixelDipConverter = AlmeTix.Shared.Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        /// <summary>
        /// Adds an empty container that fills the card.
        /// </summary>
        public SearchResultsFooterViewHolder(CardView itemView) : base(itemView)
        {
            RelativeLayout relativeLayout = new RelativeLayout(itemView.Context);
            RelativeLayout.LayoutParams relativeLayoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent,
                        RelativeLayout.LayoutParams.MatchParent);
            relativeLayout.LayoutParameters = relativeLayoutParams;
            itemView.AddView(relativeLayout);
        }
        public SearchResultsFooterViewHolder(CardView itemView, SearchResultsColumnLayout ColumnLayout = SearchResultsColumnLayout.TwoColumn, string footerText = null) : base(itemView)
        {
            itemView.Tag = "SearchResultsFooterCardView";
            // Clipping is turned off so content moved past the container's edge by the negative
            // one-column padding is not cut off.
            itemView.SetClipChildren(false);
            itemView.SetClipToPadding(false);
            // ClipToOutline exists only from API level 21.
            if ((int)Build.VERSION.SdkInt >= 21)
                itemView.ClipToOutline = false;

            // 10 dips in pixels. The footer is the screen width minus that amount on each side: on
            // a 1080 px screen at density 3, padding is 30 and the width is 1020.
            int horizontalPadding = _pixelDipConverter.GetPixelFromDips(10);
            int footerWidth = itemView.Context.Resources.DisplayMetrics.WidthPixels - (horizontalPadding * 2);
            RelativeLayout relativeLayout = new RelativeLayout(itemView.Context);
            relativeLayout.Id = Rand.Next();
            relativeLayout.Tag = "SearchResultsFooterContainer";
            relativeLayout.SetBackgroundColor(Color.White);
            ViewGroup.MarginLayoutParams relativeLayoutParams = new RelativeLayout.LayoutParams(footerWidth, RelativeLayout.LayoutParams.WrapContent);
            relativeLayoutParams.SetMargins(0, 0, 0, 0);
            relativeLayout.LayoutParameters = relativeLayoutParams;
            if (ColumnLayout == SearchResultsColumnLayout.OneColumn)
            {
                // One-column layout uses 21% of the screen width, truncated: 1080 px gives 226.
                // The padding is then left -196, top 120, right 196 and bottom 60, which moves the
                // text left.
                int paddingSize = (int)(itemView.Context.Resources.DisplayMetrics.WidthPixels * 0.21);
                relativeLayout.SetPadding(-paddingSize + horizontalPadding, horizontalPadding * 4, paddingSize - horizontalPadding, (horizontalPadding * 2));
            }
            else
            {
                // Two-column layout has no side padding, and a bottom padding of three times the
                // base padding.
                relativeLayout.SetPadding(0, horizontalPadding * 4, 0, (horizontalPadding * 3));
            }

            TextViewWithCustomFont textView = new TextViewWithCustomFont(itemView.Context);
            textView.Id = Rand.Next();
            textView.Tag = "SearchResultsFooterText";
            textView.LayoutParameters = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent,
                        RelativeLayout.LayoutParams.WrapContent);
            // Font asset path and a 12 sp text size. A null footerText leaves the text view empty.
            textView.SetCustomFont("Fonts/AzoSans-Light.otf");
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            textView.Text = footerText;

            relativeLayout.AddView(textView);

            itemView.AddView(relativeLayout);
        }
    }
}
