/*
 * Base row for the tabbed filter lists. It looks up the row's views once, formats a title with an
 * optional count, styles both labels by selection and writes a spoken description of the row.
 * Subclasses call UpdateUI after setting their own views. ShowLoadingSpinner marks a row as
 * loading, and the next UpdateUI ends that state. Taps anywhere on the row go to the shared click
 * listener together with the holder and its adapter position.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class BaseTabbedFilterViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected ConstraintLayout RootConstraintLayout { get; set; }
        protected TextView FilterTitle { get; set; }
        protected TextView SelectedOptionsTextView { get; set; }

        protected TextView CountTextView { get; set; }
        protected ImageView TickImageView { get; set; }
        protected ImageView FilterOptionImageView { get; set; }
        protected ProgressBar LoadingSpinner { get; set; }
        protected ImageView HighlightedIndicatorBarImageView { get; set; }
        protected ImageView HighlightedIndicatorDotImageView { get; set; }
        protected View EndBorder { get; set; }
        protected View TopBorder { get; set; }
        protected View BottomBorder { get; set; }
        protected ImageView FilterBackground { get; set; }
        
        /// <summary>
        /// Services are resolved from the container each time a holder is built, so they must be
        /// registered before any list is shown, or GetRequiredService throws.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IControlStyleProvider _styleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
        /// <summary>
        /// These English phrases serve as translation keys; the constructor replaces each with its
        /// translated text, once per holder.
        /// </summary>
        private readonly string _isSelectedAccessibilityText = "Is selected";
        private readonly string _isNotSelectedAccessibilityText = "Is not selected";
        /// <summary>
        /// The {0} slot is filled with the bracketed count built in UpdateUI, so a count of 12
        /// appears as (12) in the spoken text.
        /// </summary>
        private readonly string _countAccessibilityText = "{0} products";
        private readonly IRecyclerViewClickListener _itemListener;

        public BaseTabbedFilterViewHolder(View itemView, IRecyclerViewClickListener itemListener) : base(itemView)
        {
            // Must run first: the view properties stay null until it does, and the tick image set
            // below needs TickImageView.
            FindViewById(itemView);

            itemView.SetOnClickListener(this);
            _itemListener = itemListener;

            _isSelectedAccessibilityText = _translationProvider.Translate(_isSelectedAccessibilityText);
            _isNotSelectedAccessibilityText = _translationProvider.Translate(_isNotSelectedAccessibilityText);
            _countAccessibilityText = _translationProvider.Translate(_countAccessibilityText);
            
            TickImageView.SetImageResource(Resource.Drawable.ic_check_mark_note);
        }

        private void FindViewById(View v)
        {
            RootConstraintLayout = v.FindViewById<ConstraintLayout>(Resource.Id.root_layout);
            FilterTitle = v.FindViewById<TextView>(Resource.Id.filter_title);
            SelectedOptionsTextView = v.FindViewById<TextView>(Resource.Id.selected_options_text_view);
            CountTextView = v.FindViewById<TextView>(Resource.Id.count_text_view);

            TickImageView = v.FindViewById<ImageView>(Resource.Id.tick_image_view);
            FilterOptionImageView = v.FindViewById<ImageView>(Resource.Id.filter_image);
            LoadingSpinner = v.FindViewById<ProgressBar>(Resource.Id.loading_spinner);
            HighlightedIndicatorBarImageView = v.FindViewById<ImageView>(Resource.Id.iv_highlighted_indicator_bar);
            HighlightedIndicatorDotImageView = v.FindViewById<ImageView>(Resource.Id.iv_highlighted_indicator_dot);
            EndBorder = v.FindViewById<View>(Resource.Id.v_end_border);
            TopBorder = v.FindViewById<View>(Resource.Id.v_top_border);
            BottomBorder = v.FindViewById<View>(Resource.Id.v_bottom_border);
            FilterBackground = v.FindViewById<ImageView>(Resource.Id.filter_item_background_image);
        }

        public virtual void UpdateUI(string title, bool? isSelected = null, string count = null)
        {
            FilterTitle.Text = title;
            
            // A null count gives an empty label and, later, no count phrase in the description;
            // "12" shows as (12).
            var formattedCount = count == null ? string.Empty : $"({count})";
            CountTextView.Text = formattedCount;

            // Only an explicit false gets the unselected styles. True and null both take the
            // selected styles, and in that case the count label reuses the selected title style.
            if (isSelected == false)
            {
                _labelStyleApplicator.ApplyStyle(FilterTitle, _styleProvider.GetStyle<LabelControlStyle>("PLPTabbedFilterResultsUnselectedItemLabel"));
                _labelStyleApplicator.ApplyStyle(CountTextView, _styleProvider.GetStyle<LabelControlStyle>("PLPTabbedFilterResultsUnselectedItemCountLabel"));
            }
            else
            {
                _labelStyleApplicator.ApplyStyle(FilterTitle, _styleProvider.GetStyle<LabelControlStyle>("PLPTabbedFilterResultsSelectedItemLabel"));
                _labelStyleApplicator.ApplyStyle(CountTextView, _styleProvider.GetStyle<LabelControlStyle>("PLPTabbedFilterResultsSelectedItemLabel"));
            }

            // Hides any spinner left by ShowLoadingSpinner, so binding data ends the loading
            // state.
            LoadingSpinner.Visibility = ViewStates.Gone;
            
            SetAccessibility(title, isSelected, formattedCount);
        }
        
        public void ShowLoadingSpinner()
        {
            LoadingSpinner.Visibility = ViewStates.Visible;
            // Invisible rather than Gone keeps the tick's space, so the row does not shift.
            // UpdateUI does not show the tick again; subclasses set it.
            TickImageView.Visibility = ViewStates.Invisible;
        }
        
        /// <summary>
        /// AdapterPosition is read when the tap happens, so the listener gets the row's current
        /// position even after items have moved.
        /// </summary>
        public virtual void OnClick(View v) => _itemListener.RecyclerViewClickListener(v, this, AdapterPosition);

        private void SetAccessibility(string title, bool? isSelected, string count)
        {
            ItemView.ImportantForAccessibility = ImportantForAccessibility.Yes;
            // Unlike the styling, null counts as not selected here: only true yields the selected
            // phrase.
            var selectedText = isSelected.HasValue && isSelected.Value ? _isSelectedAccessibilityText : _isNotSelectedAccessibilityText;
            
            var itemsList = new List<string> { title, selectedText };
            if (!string.IsNullOrWhiteSpace(count))
                itemsList.Add(string.Format(_countAccessibilityText, count));
        
            // For example, title Red, selected, with count 12 gives "Red, Is selected, (12)
            // products" in the untranslated wording.
            ItemView.ContentDescription = string.Join(", ", itemsList);
        }
    }
}
