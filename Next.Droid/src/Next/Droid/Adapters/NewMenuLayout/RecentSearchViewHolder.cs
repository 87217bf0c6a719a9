/*
 * Holds one recent-search row: a label that the adapter fills in, a separator and a remove button.
 * Row clicks and remove-button clicks each call their own settable callback with the holder's
 * current adapter position; the adapter assigns both callbacks after construction. The separator's
 * visibility and colour and the label style are set once, at construction.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Adapters.NewMenuLayout
{
    public class RecentSearchViewHolder : RecyclerView.ViewHolder
    {
        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        readonly ImageButton _removeSearchButton;
        readonly View _recentSearchesItemSeparator;

        /// <summary>
        /// Both callbacks are invoked null-safely, so clicks that happen before the adapter assigns
        /// them are ignored.
        /// </summary>
        public Action<int> RemoveRecentSearchAction { get; set; }
        public Action<int> RecentSearchesItemClickedAction { get; set; }
        public TextView RecentSearchTextView { get; set; }

        public RecentSearchViewHolder(View itemView) : base(itemView)
        {
            RecentSearchTextView = itemView.FindViewById<TextView>(Resource.Id.recentSearchesLabel);
            _recentSearchesItemSeparator = itemView.FindViewById<View>(Resource.Id.recentSearchListItemSeparator);
            _removeSearchButton = itemView.FindViewById<ImageButton>(Resource.Id.removeSearchButton);

            // The handlers are attached once here; because holders are reused, the position is
            // read when the click happens.
            itemView.Click += ItemView_Click;
            _removeSearchButton.Click += RemoveSearchButton_Click;

            SetUpUi();
        }

        void ItemView_Click(object sender, EventArgs e)
        {
            RecentSearchesItemClickedAction?.Invoke(BindingAdapterPosition);
        }

        /// <summary>
        /// The button has its own click listener, so a tap on it is handled by this handler and
        /// does not fall through to the row's click.
        /// </summary>
        void RemoveSearchButton_Click(object sender, EventArgs e)
        {
            RemoveRecentSearchAction?.Invoke(BindingAdapterPosition); //https://stackoverflow.com/questions/43103046/button-onclick-inside-the-viewholder/43104464#43104464
        }

        void SetUpUi()
        {
            // When the custom separator flag is off, the separator is removed from the layout
            // altogether.
            if(_valueProvider.ShouldDisplayCustomRecentSearchSeparator)
            {
                _recentSearchesItemSeparator.SetBackgroundColor(_colorResources.DepartmentItemSeparatorColor.ToAndroid());
            }
            else
            {
                _recentSearchesItemSeparator.Visibility = ViewStates.Gone;
            }

            _androidLabelStyleApplicator.ApplyStyle(RecentSearchTextView, "RecentSearchLabel");
            _recentSearchesItemSeparator.SetBackgroundColor(_colorResources.DepartmentItemSeparatorColor.ToAndroid());
        }
    }
}
