/*
 * Binds one category row in a menu list. The constructor looks up the label, image, separator and
 * layout views once and forwards item clicks to the caller with the row's current adapter
 * position. Update then restyles those views for a given category. Two department flags, fixed at
 * construction, choose the look: the seasons flag hides the image and applies the seasons colours,
 * and the sale-event flag hides the image in place of loading an icon. Icons load through Glide,
 * and a category marked new gets a round placeholder background instead of an icon.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Adapters.NewMenuLayout
{
    public class CategoryViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// These services are resolved from the shared container each time a holder is constructed,
        /// not each time it is bound.
        /// </summary>
        readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        readonly IFallBackImageLocator _fallBackImageLocator = Ioc.Default.GetRequiredService<IFallBackImageLocator>();

        /// <summary>
        /// The department URL is given to the fallback image locator to pick the default drawable,
        /// which is used only when circular department images are enabled.
        /// </summary>
        readonly string _departmentUrl;
        readonly TextView _categoryNameLabel;
        readonly ImageView _categoryImageView;
        readonly View _categoryListItemSeparator;
        readonly bool _isSaleEventDepartment;
        readonly bool _isSeasonsDepartment;
        readonly LinearLayout _categoryLayout;

        public CategoryViewHolder(View itemView, Action<int, object, EventArgs> categoryPressedAction, string departmentUrl, bool isSaleEventDepartment, bool isSeasonsDepartment) : base(itemView)
        {
            _departmentUrl = departmentUrl;
            _isSaleEventDepartment = isSaleEventDepartment;
            _isSeasonsDepartment = isSeasonsDepartment;

            _categoryNameLabel = itemView.FindViewById<TextView>(Resource.Id.categoryName);
            _categoryImageView = itemView.FindViewById<ImageView>(Resource.Id.categoryImageView);
            _categoryListItemSeparator = itemView.FindViewById<View>(Resource.Id.categoryListItemSeparator);
            _categoryLayout = itemView.FindViewById<LinearLayout>(Resource.Id.categoryLayout);

            // BindingAdapterPosition is read when the click happens, not when the handler is
            // attached, so a recycled holder reports the row it currently shows.
            itemView.Click += (s, e) => categoryPressedAction(BindingAdapterPosition, s, e);
        }

        public void Update(Category category)
        {
            SetUpUi(category);
        }

        void SetUpUi(Category category)
        {
            _categoryNameLabel.Text = category.Name;

            // Seasons rows never show an image, so the icon loading path below is skipped for
            // them.
            if (_isSeasonsDepartment)
            {
                _categoryImageView.Visibility = ViewStates.Gone;
                _categoryListItemSeparator.SetBackgroundColor(_colorResources.SeasonsDividerColor.ToAndroid());
                _categoryLayout.SetBackgroundColor(_colorResources.SeasonsBackgroundColor.ToAndroid());
                // SetPadding takes raw pixel values; only the left side is inset because the image
                // that would sit beside the text is gone.
                _categoryNameLabel.SetPadding(16,0,0,0);
            }
            else
            {
                _categoryListItemSeparator.SetBackgroundColor(_colorResources.DepartmentItemSeparatorColor.ToAndroid());
         
                // For an existing category, this clears any placeholder background that an earlier
                // binding of this recycled holder left behind, before the icon is loaded.
                if (!category.IsNew)
                {
                    _categoryImageView.SetBackgroundResource(0);
                    LoadCategoryIcon(category);
                }
                else
                {
                    // Cancels any pending Glide load into this view and drops its image, so an
                    // icon requested for an earlier row cannot land on top of the placeholder.
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Clear(_categoryImageView);
                    _categoryImageView.SetImageDrawable(null);
                    _categoryImageView.SetBackgroundResource(Resource.Drawable.placeholderRoundShape);
                }
            }

            // The label style is applied on every bind, whichever branch ran above.
            _androidLabelStyleApplicator.ApplyStyle(_categoryNameLabel, "DepartmentTitleLabel");
        }

        void LoadCategoryIcon(Category category)
        {
            // The flag is fixed per holder, so a sale-event holder never needs the image shown
            // again once it is hidden here.
            if (_isSaleEventDepartment)
            {
                _categoryImageView.Visibility = ViewStates.Gone;
                return;
            }

            // In circular mode the fallback drawable serves two purposes: it is the placeholder
            // while a remote image loads, and it is the image itself when the category has none.
            // Without circular mode the department image URL is loaded directly, with no
            // placeholder.
            if (_valueProvider.MakeNmlDepartmentImageCircular)
            {
                var defaultDepartmentImage = _fallBackImageLocator.GetFallDrawable(_departmentUrl);
                if (!string.IsNullOrEmpty(category.DepartmentImage))
                {
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                     .Load(category.DepartmentImage)
                     .Placeholder(defaultDepartmentImage)
                     .CircleCrop()
                     .Into(_categoryImageView);
                    return;
                }
                // If the category has no department image, the fallback drawable is shown instead,
                // cropped to a circle like the remote images.
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                .Load(defaultDepartmentImage)
                .CircleCrop()
                .Into(_categoryImageView);
            }
            else
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                .Load(category.DepartmentImage)
                .Into(_categoryImageView);
            }
        }
    }
}
