using Android.Runtime;
using Android.Views;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Platform.Controls;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Enumerations;

namespace Next.Droid.Adapters.SearchResults
{
    public class SearchResultsViewHolder : RecyclerView.ViewHolder
    {
        protected SearchResultView searchResultView;
        public bool isBinding;
        public bool isSBC;

        protected SearchResultsViewHolder(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// fullItemView must hold a CardView as its first child, as OnCreateViewHolder builds it.
        /// </summary>
        public SearchResultsViewHolder(CardView fullItemView, Orientation imageOrientation, bool isSBC = false) : base(fullItemView)
        {
            //This is required to enable the shadow of the card 
            fullItemView.SetClipChildren(false);
            var cardView = fullItemView.GetChildAt(0) as CardView;
            this.isSBC = isSBC;

            searchResultView = new SearchResultView(cardView.Context, imageOrientation,this.isSBC);
            cardView.SetClipChildren(false);
            cardView.SetClipToPadding(false);
            cardView.Focusable = false;
            cardView.ImportantForAccessibility = ImportantForAccessibility.No;

            // ClipToOutline needs API 21 or later, so it is set only on those versions.
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
            {
                cardView.ClipToOutline = false;
            }
            cardView.AddView(searchResultView);
        }

        public SearchResultsViewHolder(View itemView) : base(itemView)
        {
            // This holder is not added to itemView, so it only backs LoadItem; isSBC is still
            // false at this point.
            searchResultView = new SearchResultView(itemView.Context, Orientation.Portrait, isSBC);
        }

        public void LoadItem(global::Android.Content.Context context, SearchViewModel searchViewModel, int searchPos)
        {
            searchResultView.LoadItem(searchViewModel, searchPos);
        }
    }

    /// <summary>
    /// The placeholder card of a result whose page is not loaded yet: the card of the same shape,
    /// with no item loaded into it. Binding it starts the page's load.
    /// </summary>
    public class SearchResultsSkeletonViewHolder : SearchResultsViewHolder
    {
        public SearchResultsSkeletonViewHolder(CardView fullItemView, Orientation imageOrientation) : base(fullItemView, imageOrientation)
        {
        }
    }
}
