/*
 * Binds one collection row. The constructor finds the name label, separator and layout, and wires
 * a row click to report the holder's current adapter position. Update sets the name and the
 * colours, then applies the collection title style. A seasons flag, fixed at construction, chooses
 * between the seasons colours and the default department colours.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Resources;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Adapters.NewMenuLayout
{
    public class CollectionViewHolder : RecyclerView.ViewHolder
    {
        readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();

        readonly TextView _collectionsNameLabel;
        readonly View _collectionListItemSeparator;
        readonly LinearLayout _collectionLayout;
        readonly bool _isSeasonsDepartment;

        public CollectionViewHolder(View itemView, Action<int> departmentPressedAction, bool isSeasonsDepartment) : base(itemView)
        {
            _isSeasonsDepartment = isSeasonsDepartment;
            _collectionsNameLabel = itemView.FindViewById<TextView>(Resource.Id.collectionNameLabel);
            _collectionListItemSeparator = itemView.FindViewById<View>(Resource.Id.collectionListItemSeparator);
            _collectionLayout = itemView.FindViewById<LinearLayout>(Resource.Id.collectionLayout);

            // Only the position is passed on; the sender and event args are dropped, unlike
            // category rows, which forward both.
            itemView.Click += (s, e) => departmentPressedAction(BindingAdapterPosition);
        }

        public void Update(Category collection)
        {
            SetUpUi(collection);
        }

        void SetUpUi(Category collection)
        {
            _collectionsNameLabel.Text = collection.Name;

            // Both branches set the separator colour and the background colour, so each bind fully
            // decides the row's colours.
            if(_isSeasonsDepartment)
            {
                _collectionListItemSeparator.SetBackgroundColor(_colorResources.SeasonsDividerColor.ToAndroid());
                _collectionLayout.SetBackgroundColor(_colorResources.SeasonsBackgroundColor.ToAndroid());
            }
            else
            {
                _collectionListItemSeparator.SetBackgroundColor(_colorResources.DepartmentItemSeparatorColor.ToAndroid());
                _collectionLayout.SetBackgroundColor(_colorResources.BackgroundDefaultColor.ToAndroid());
            }

            // The style is applied after the colours on every bind, whichever branch ran.
            _androidLabelStyleApplicator.ApplyStyle(_collectionsNameLabel, "NmlCollectionsTitle");
        }
    }
}
