/*
 * Grid layout manager for search results that turns off predictive item animations and lets
 * callers swap the span size lookup depending on whether the results are branded.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Adapters.SearchResults;
using System;

namespace Next.Droid.Adapters.Common
{
	public class SearchGridLayoutManager : GridLayoutManager
	{
		public SearchGridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public SearchGridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		public SearchGridLayoutManager(Context context, int spanCount) : base(context, spanCount)
		{
		}

		public SearchGridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, spanCount, orientation, reverseLayout)
		{
		}

		public override bool SupportsPredictiveItemAnimations()
		{
			return false;
		}

		/// <summary>
		/// The span value is captured when this is called: branded passes the current SpanCount
		/// (e.g. 2 for a two-column grid), otherwise 1, so it must be called again if the span
		/// count later changes.
		/// </summary>
		public void UpdateHeaderColumnSpanSize(bool isBranded)
		{
			if (isBranded)
			{
				SetSpanSizeLookup(new SearchResultsSpanSizeLookup(SpanCount));
			}
			else
			{
				SetSpanSizeLookup(new SearchResultsSpanSizeLookup(1));
			}
		}
	}
}
