/*
 * A view holder serves the search-bar row at the top of a brand or sofa-range filter list. The
 * constructor looks up its views, translates the hint, sets the font and icon, and subscribes to
 * text and key events. In sofa layout it also rewires the constraints so the icon sits at the end
 * with the text field before it. Edits that change the text length are reported to the shared
 * IRecyclerViewClickListener along with the EditText and the row position. Pressing Enter hides
 * the keyboard. The adapter calls UpdateSearchTerm on each bind to restore the text and hint.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class SearchBarViewHolder : RecyclerView.ViewHolder
    {
        private readonly ImageView _searchBoxBorderImageView;
        private readonly ImageView searchIconImageView;
        private readonly EditText searchBarEditText;
        private readonly ConstraintLayout _tabbedFilterRootConstraintLayout;
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private IRecyclerViewClickListener itemListener;

        public SearchBarViewHolder(View itemView, IRecyclerViewClickListener itemListener, bool isSofas) : base(itemView)
        {
            this.itemListener = itemListener;

            _tabbedFilterRootConstraintLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.tabbedFilterRoot);
            _searchBoxBorderImageView = itemView.FindViewById<ImageView>(Resource.Id.searchBoxBorderImageView);
            searchBarEditText = itemView.FindViewById<EditText>(Resource.Id.searchBarEditText);
            searchIconImageView = itemView.FindViewById<ImageView>(Resource.Id.searchIconImageView);

            // The hint taken from the layout is passed through the translation provider.
            searchBarEditText.Hint = _translationProvider.Translate(searchBarEditText.Hint);
            searchBarEditText.Text = string.Empty;
            searchBarEditText.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            searchIconImageView.SetImageResource(Resource.Drawable.ic_plp_magnifier);

            // Removing the handler before adding it ensures that at most one copy of each handler
            // stays attached.
            searchBarEditText.TextChanged -= SearchBarTextChanged;
            searchBarEditText.TextChanged += SearchBarTextChanged;

            searchBarEditText.KeyPress -= SearchBarEditText_KeyPress;
            searchBarEditText.KeyPress += SearchBarEditText_KeyPress;

            // Sofa layout: the text starts 36 px from the border's start and ends at the icon, the
            // icon ends 36 px from the border's end, and the border sits 16 px above the root's
            // bottom.
            if (isSofas) {
                var constraintSet = new ConstraintSet();
                constraintSet.Clone(_tabbedFilterRootConstraintLayout);
                constraintSet.Clear(searchIconImageView.Id, ConstraintSet.Start);
                constraintSet.Clear(searchBarEditText.Id, ConstraintSet.Start);
                constraintSet.Clear(searchBarEditText.Id, ConstraintSet.End);
                constraintSet.Connect(searchBarEditText.Id, ConstraintSet.Start, _searchBoxBorderImageView.Id, ConstraintSet.Start, 36);
                constraintSet.Connect(searchBarEditText.Id, ConstraintSet.End, searchIconImageView.Id, ConstraintSet.Start, 0);
                constraintSet.Connect(searchIconImageView.Id, ConstraintSet.End, _searchBoxBorderImageView.Id, ConstraintSet.End, 36);
                constraintSet.Connect(_searchBoxBorderImageView.Id, ConstraintSet.Bottom, _tabbedFilterRootConstraintLayout.Id, ConstraintSet.Bottom, 16);
                constraintSet.ApplyTo(_tabbedFilterRootConstraintLayout);
            }
        }

        private void SearchBarEditText_KeyPress(object sender, View.KeyEventArgs e)
        {
            // Other keys are left unhandled, so typing passes through normally.
            e.Handled = false;
            // Only the key-down of Enter is consumed; the matching key-up stays unhandled.
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter) {
                HideKeyboard();
                e.Handled = true;
            }
        }

        public void UpdateSearchTerm(string searchTerm, string hint)
        {
            // Setting Text raises TextChanged, so a bind that changes the text length is also
            // reported to the listener.
            searchBarEditText.Text = searchTerm;
            searchBarEditText.Hint = _translationProvider.Translate(hint);
        }

        private void SearchBarTextChanged(object sender, TextChangedEventArgs eventArgs)
        {
            // Only length changes are reported; for example, "abc" to "" reports (3 vs 0), while
            // "abc" to "abd" does not (3 vs 3).
            if (eventArgs.BeforeCount != eventArgs.AfterCount) {
                itemListener.RecyclerViewClickListener(searchBarEditText, this, AdapterPosition);
            }
        }

        public void HideKeyboard()
        {
            // Focus is cleared first, so the field stops taking input even if hiding the keyboard
            // fails.
            searchBarEditText?.ClearFocus();
            // Any exception from the input service is swallowed, so hiding the keyboard never
            // throws into the key handler.
            try {
                InputMethodManager inputManager = (InputMethodManager)(searchBarEditText?.Context?.GetSystemService(Context.InputMethodService));
                if (inputManager != null) {
                    // The window token is null while the view is detached, and in that case the
                    // hide request is skipped.
                    if (searchBarEditText?.WindowToken != null) {
                        inputManager.HideSoftInputFromWindow(searchBarEditText.WindowToken, HideSoftInputFlags.None);
                    }
                }
            } catch { }
        }
    }
}
