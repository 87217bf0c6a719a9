/*
 * Section headers are drawn over a brand or sofa-range option list. RecyclerViewSectionCallback
 * uses the view model's FilteredBrandOptions to decide which adapter positions start a section and
 * what each header says: a translated "Popular" heading at position 1 in sofa mode, otherwise the
 * first letter of the option name. RecyclerSectionItemDecoration reserves headerOffset pixels
 * above each section start. While drawing, it measures one inflated header view to the list width
 * and paints it above visible children, pinned to the top when sticky. The callback works with
 * whichever view model its constructor received; the other stays null.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using System;
using System.Linq;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class RecyclerSectionItemDecoration : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// Top inset in pixels given to each section-start row; headers are drawn into this gap.
        /// </summary>
        private int headerOffset;
        private bool sticky;
        private RecyclerViewSectionCallback sectionCallback;
        /// <summary>
        /// A single header view is reused for every header; it is inflated lazily on the first
        /// draw, because inflation needs the parent's context.
        /// </summary>
        private View headerView;
        private TextView headerTextView;
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        public bool IsBrands { get; set; }

        public RecyclerSectionItemDecoration(int headerHeight, bool sticky, RecyclerViewSectionCallback sectionCallback)
        {
            headerOffset = headerHeight;
            this.sticky = sticky;
            this.sectionCallback = sectionCallback;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            var adapterPosition = parent.GetChildAdapterPosition(view);
            // A view being removed can report position -1; IsSection then returns false (-1 < 6),
            // so no inset is added.
            if (sectionCallback.IsSection(adapterPosition)) {
                outRect.Top = headerOffset;
            }
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);

            if (headerView == null) {
                headerView = InflateHeaderView(parent);
            }
            headerTextView = headerView.FindViewById<TextView>(Resource.Id.headerTextView);
            // The header view is never attached to the RecyclerView, so it has no size until it is
            // measured and laid out here by hand.
            FitLayoutToSize(headerView, parent);

            var previousHeader = string.Empty;
            for (int i = 0; i < parent.ChildCount; i++) {
                var child = parent.GetChildAt(i);
                var position = parent.GetChildAdapterPosition(child);
                var header = sectionCallback.GetSectionHeader(position, IsBrands);
                // The shared header view's text is overwritten for each child, and DrawHeader
                // paints it right away, so each drawn header shows the text set just before it.
                headerTextView.Text = header;
                // For right-to-left languages the header is centred; otherwise alignment follows
                // the layout's gravity.
                headerTextView.TextAlignment = TelmeZo.Models.ClientSession.Current.Country?.SelectedLanguage?.IsRightToLeft == true ? Android.Views.TextAlignment.Center : Android.Views.TextAlignment.Gravity;
                headerTextView.SetTypeface(_typefaceProvider.BoldTypeface(), TypefaceStyle.Normal);

                // A header is drawn at true section starts, and also past position 6 whenever the
                // letter differs from the last drawn one and the child is not the last visible.
                // Because previousHeader starts empty, the topmost such child always draws; for
                // example, visible positions 10 'B', 11 'B', 12 'C' draw at 10, skip 11 and draw
                // at 12.
                if ((position > 6 && !previousHeader.Equals(header) && i != parent.ChildCount - 1) || sectionCallback.IsSection(position)) {
                    DrawHeader(c, child, headerView);
                    previousHeader = header;
                }
            }
        }

        private View InflateHeaderView(RecyclerView parent)
        {
            return LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_brands_section, parent, false);
        }

        private void FitLayoutToSize(View view, ViewGroup parent)
        {
            int widthSpec = View.MeasureSpec.MakeMeasureSpec(parent.Width, MeasureSpecMode.Exactly);
            int heightSpec = View.MeasureSpec.MakeMeasureSpec(parent.Height, MeasureSpecMode.Unspecified);
            // GetChildMeasureSpec combines the parent spec, the parent's padding and the header's
            // layout params; the width comes out as the list width minus horizontal padding.
            int childWidth = ViewGroup.GetChildMeasureSpec(widthSpec, parent.PaddingStart + parent.PaddingEnd, view.LayoutParameters.Width);
            int childHeight = ViewGroup.GetChildMeasureSpec(heightSpec, parent.PaddingTop + parent.PaddingBottom, view.LayoutParameters.Height);

            view.Measure(childWidth, childHeight);

            // The header is laid out at the origin, and DrawHeader moves the canvas to place it.
            view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);
        }

        private void DrawHeader(Canvas c, View child, View headerView)
        {
            // Save and Restore keep the translation from affecting later drawing on the same
            // canvas.
            c.Save();
            // When sticky, the offset is clamped at 0, so a header that would slide above the top
            // stays pinned there; for example, child.Top 20 with header height 50 gives -30, which
            // becomes 0.
            if (sticky)
                c.Translate(0, Math.Max(0, child.Top - headerView.Height));
            else
                c.Translate(0, child.Top - headerView.Height);

            headerView.Draw(c);
            c.Restore();
        }
    }

    public class RecyclerViewSectionCallback : Platform.Interfaces.IRecyclerViewSectionCallback
    {
        private readonly SearchFilterViewModel _viewModel;
        private readonly SearchFilterViewModelV2 _viewModelV2;
        /// <summary>
        /// Computed once at construction; in sofa mode, position 1 carries the translated "Popular"
        /// heading.
        /// </summary>
        private readonly bool _isSofas;
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        public RecyclerViewSectionCallback(SearchFilterViewModel viewModel)
        {
            _viewModel = viewModel;
            _isSofas = _viewModel.ShouldShowHorizontalFilter();
        }

        public RecyclerViewSectionCallback(SearchFilterViewModelV2 viewModelV2)
        {
            _viewModelV2 = viewModelV2;
            _isSofas = _viewModelV2.ShouldShowHorizontalFilter();
        }

        public string GetSectionHeader(int position, bool isBrands)
        {
            var sofasHeader = isBrands ? "Popular Brands" : "Popular Sofa Ranges";
            var alphabeticalHeader = string.Empty;
            if (_viewModel != null) {
                // The header is the first character of the option name (for example, "Nike" gives
                // "N"), or empty when the list or the row is missing.
                alphabeticalHeader = _viewModel.FilteredBrandOptions?.ElementAtOrDefault(position)?.Name?.FirstOrDefault().ToString() ?? string.Empty;
            } else {
                alphabeticalHeader = _viewModelV2.FilteredBrandOptions?.ElementAtOrDefault(position)?.Name?.FirstOrDefault().ToString() ?? string.Empty;
            }
            // In sofa mode, position 1 always gets the translated heading, whatever that row's
            // name is.
            return (_isSofas && position == 1) ? _translationProvider.Translate(sofasHeader) : alphabeticalHeader;
        }

        public bool IsSection(int position)
        {
            // The first six positions never start an alphabetical section; the only exception is
            // the sofa heading at position 1.
            if (_isSofas && position == 1) {
                return true;
            } else if (position < 6) {
                return false;
            } else if (_viewModel != null) {
                if (_viewModel.FilteredBrandOptions != null && position > 0) {
                    // A section starts where the first letter differs from the previous row's.
                    // ElementAt and First require the position to be inside FilteredBrandOptions
                    // and both names to be non-empty; otherwise they throw.
                    return (_viewModel.FilteredBrandOptions.ElementAt(position).Name.First() != _viewModel.FilteredBrandOptions.ElementAt(position - 1).Name.First());
                }
            } else if (_viewModelV2.FilteredBrandOptions != null && position > 0) {
                // Same letter comparison, applied to the V2 view model's list.
                return (_viewModelV2.FilteredBrandOptions.ElementAt(position).Name.First() != _viewModelV2.FilteredBrandOptions.ElementAt(position - 1).Name.First());
            }
            return false;
        }
    }
}
