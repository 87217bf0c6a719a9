/*
 * Provides the RecyclerView adapters and one view holder for the new menu layout: a department
 * list, a category list and a collection list. DepartmentsAdapter shows departments and puts an
 * event banner at the positions a supplied predicate selects. On a tap it publishes an
 * NMLCategoryMessage on the message hub and sends a Firebase analytics event. CategoriesAdapter
 * maps each category's NavType to one of five row kinds and forwards taps to callbacks from its
 * owner, as CollectionsAdapter does for collections. Services come from Ioc.Default in field
 * initialisers, so they must be registered before any of these objects is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using TinyMessenger;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.SaleEvent;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages.NewMenuLayout;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;


namespace Next.Droid.Adapters.NewMenuLayout
{
    public class DepartmentsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type 1 marks banner rows. _departmentType is never assigned and so stays 0, which
        /// keeps the two types distinct.
        /// </summary>
        private readonly int _eventDepartmentType = 1;
        private readonly IReadOnlyList<Department> _departments;
        private readonly int _departmentType;
        private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        /// <summary>
        /// Decides for each position whether the row is the event banner. It is asked in both
        /// GetItemViewType and OnBindViewHolder, so it must answer the same for a position between
        /// the two calls, or the cast in OnBindViewHolder fails.
        /// </summary>
        private readonly Func<int, bool> _isEventDepartmentBannerFunc;
        private readonly string _eventBannerImagePath;

        public DepartmentsAdapter(IReadOnlyList<Department> departments, Func<int, bool> isEventDepartmentBannerFunc, string eventBannerImagePath)
        {
            _departments = departments;
            _isEventDepartmentBannerFunc = isEventDepartmentBannerFunc;
            _eventBannerImagePath = eventBannerImagePath;
        }
        /// <summary>
        /// A null department list yields zero rows instead of throwing.
        /// </summary>
        public override int ItemCount => _departments?.Count ?? 0;

        public override int GetItemViewType(int position)
        {
            if (_isEventDepartmentBannerFunc(position))
            {
                return _eventDepartmentType;
            }

            return _departmentType;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Chooses the holder kind by asking the predicate again rather than reading
            // holder.ItemViewType. A banner row binds no department data, only its image.
            if (_isEventDepartmentBannerFunc(position))
            {
                var eventDepartmentViewHolder = (EventDepartmentViewHolder)holder;
                eventDepartmentViewHolder.LoadImage();
                eventDepartmentViewHolder.ItemView.Invalidate();
            }
            else
            {
                var departmentViewHolder = (DepartmentViewHolder)holder;
                // ItemCount counts banners and departments together, so each banner position also
                // uses up one index of _departments.
                var department = _departments[position];
                departmentViewHolder.Update(department);
                departmentViewHolder.ItemView.Invalidate();
            }

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == _eventDepartmentType)
            {
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.event_list_item, parent, false);
                // The banner holder is given the same click handler as department rows.
                return new EventDepartmentViewHolder(itemView, _eventBannerImagePath, NavigationViewHolder_OnClick);
            }

            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.nml_department_item, parent, false);
            return new DepartmentViewHolder(view, NavigationViewHolder_OnClick);
        }

        /// <summary>
        /// Holders call this with the tapped row's adapter position. A negative index, such as -1
        /// when the holder is no longer bound, is ignored.
        /// </summary>
        private void NavigationViewHolder_OnClick(int index)
        {
            if (index < 0)
            {
                return;
            }
            // Publishes the tapped department to the message hub for subscribers elsewhere, before
            // the analytics event is built.
            _messageHub.PublishAsync(new NMLCategoryMessage(_departments[index]));
            // Example: tapping a department named Women with the BarcodeScanner feature active
            // sends event header with nav_cat_open = Women and search_barcode = Enabled.
            Dictionary<object, object> extraTrackingInformation = new Dictionary<object, object>
            {
                { "nav_cat_open", _departments[index]?.Name }
            };
            if (_featureService.IsFeatureActive("BarcodeScanner"))
            {
                extraTrackingInformation.Add("search_barcode", "Enabled");
            }
            _analytics.SendEventToFirebase("header", extraTrackingInformation);
        }

    }

    public class CategoriesAdapter : RecyclerView.Adapter
    {
        private readonly TelmeZo.ViewModels.NewMenuLayout.CategoriesViewModel _viewModel;
        /// <summary>
        /// True only when the view model has a department flagged as a sale event department. A
        /// null department gives false.
        /// </summary>
        private bool IsSaleEventDepartment => _viewModel.Department?.IsSaleEventDepartment == true;
        private readonly Action<int, object, EventArgs> _categoryPressedAction;
        private readonly Action<int> _personalisedCategoryPressedAction;
        /// <summary>
        /// Copied with ToList at construction, so later changes to the view model's Categories are
        /// not seen by this adapter. Positions index this copy.
        /// </summary>
        private readonly List<Category> _categories;
        /// <summary>
        /// Row kinds returned by GetItemViewType. RecyclerView hands them back as viewType in
        /// OnCreateViewHolder and as holder.ItemViewType in OnBindViewHolder.
        /// </summary>
        private const int MissionLinkViewTypeId = 0;
        private const int CategoryViewTypeId = 1;
        private const int EventBannerViewTypeId = 2;
        private const int MissionBlocksViewTypeId = 3;
        private const int PersonalisedViewTypeId = 4;
        public override int ItemCount => _categories.Count;

        public CategoriesAdapter(TelmeZo.ViewModels.NewMenuLayout.CategoriesViewModel viewModel, Action<int, object, EventArgs> categoryPressedAction, Action<int> personalisedCategoryPressedAction)
        {
            _viewModel = viewModel;
            _categoryPressedAction = categoryPressedAction;
            _categories = viewModel.Categories.ToList();
            _personalisedCategoryPressedAction = personalisedCategoryPressedAction;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Switching on holder.ItemViewType keeps each bind in step with the holder type chosen
            // in OnCreateViewHolder.
            switch (holder.ItemViewType)
            {
                case EventBannerViewTypeId:
                    var eventDepartmentViewHolder = (EventDepartmentViewHolder)holder;
                    eventDepartmentViewHolder.LoadImage();
                    eventDepartmentViewHolder.ItemView.Invalidate();
                    return;

                case MissionLinkViewTypeId:
                    var missionLinkCategoryViewHolder = (MissionLinkCategoryViewHolder)holder;
                    // Mission link, mission block and personalised rows bind from view-model data
                    // rather than from the Category at their position.
                    missionLinkCategoryViewHolder.Update(_viewModel.StoreFrontContent);
                    missionLinkCategoryViewHolder.ItemView.Invalidate();
                    return;

                case MissionBlocksViewTypeId:
                    var missionBlocksViewHolder = (MissionBlocks.MissionBlocksViewHolder)holder;
                    // A missing department binds an empty block array and an empty name instead of
                    // null.
                    missionBlocksViewHolder.Update(_viewModel.Department?.MissionBlocks ?? System.Array.Empty<MissionBlock>(), _viewModel.Department?.Name ?? string.Empty);
                    missionBlocksViewHolder.ItemView.Invalidate();
                    return;

                case PersonalisedViewTypeId:
                    var personalisedViewHolder = (PersonalisedCategoriesViewHolder)holder;
                    personalisedViewHolder.Update(_viewModel.PersonalisedCategories);
                    return;

                // CategoryViewTypeId, and any type not matched above, lands here and binds the
                // category at this position.
                default:
                    var categoryViewHolder = (CategoryViewHolder)holder;
                    var category = _categories[position];
                    categoryViewHolder.Update(category);
                    categoryViewHolder.ItemView.Invalidate();

                    return;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case EventBannerViewTypeId:
                    var eventDepartmentItemview = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.event_list_item, parent, false);
                    // Unlike DepartmentsAdapter, this banner gets the literal
                    // "MenuPromotionalImagePath" as its path argument and no click handler.
                    return new EventDepartmentViewHolder(eventDepartmentItemview, "MenuPromotionalImagePath");

                case MissionLinkViewTypeId:
                    var missionLinkView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.nml_category_mission_link_item, parent, false);
                    return new MissionLinkCategoryViewHolder(missionLinkView, NavigationViewHolder_OnClick);

                case PersonalisedViewTypeId:
                    var personalizedView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.nml_personalised_category_item, parent, false);
                    return new PersonalisedCategoriesViewHolder(personalizedView, parent.Context, PersonalisedViewHolder_OnClick);

                case MissionBlocksViewTypeId:
                    var missionBlocksView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.mission_blocks_layout, parent, false);
                    return new MissionBlocks.MissionBlocksViewHolder(missionBlocksView, parent.Context);

                default:
                    var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.nml_category_item, parent, false);
                    // Each category row gets the department URL and the sale-event and seasons
                    // flags. These are read when the holder is created, not when it is bound
                    // again.
                    return new CategoryViewHolder(itemView, NavigationViewHolder_OnClick, _viewModel.DepartmentUrl, IsSaleEventDepartment, _viewModel.IsSeasonsDepartment);
            }
        }
        public override int GetItemViewType(int position)
        {
            // A null NavType is replaced with an empty string on the shared Category object, so
            // the change stays in the model.
            var category = _categories[position];
            if (string.IsNullOrEmpty(category.NavType))
            {
                category.NavType = string.Empty;
            }
            // Matching is exact and case sensitive. For example, NavType "mission_blocks" yields 3
            // and a MissionBlocksViewHolder, while "" or any unknown value yields 1, a plain
            // category row.
            switch (category.NavType)
            {
                case "sale_event_banner":
                    return EventBannerViewTypeId;
                case "personalised_category":
                    return PersonalisedViewTypeId;
                case "mission_links":
                    return MissionLinkViewTypeId;
                case "mission_blocks":
                    return MissionBlocksViewTypeId;
                default:
                    return CategoryViewTypeId;
            }
        }

        /// <summary>
        /// Forwards the tap unchanged to the owner's action. There is no range check on index here.
        /// </summary>
        private void NavigationViewHolder_OnClick(int index, object sender, EventArgs eventArgs)
        {
            _categoryPressedAction(index, sender, eventArgs);
        }

        private void PersonalisedViewHolder_OnClick(int index)
        {
            _personalisedCategoryPressedAction(index);
        }

    }

    public class CollectionsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Holds only the most recently created holder, because each OnCreateViewHolder call
        /// overwrites it.
        /// </summary>
        private CollectionViewHolder _collectionsViewHolder;
        private readonly List<Category> _collections;
        private readonly Action<int> _collectionPressedAction;
        private bool _isSeasonsDepartment;
        /// <summary>
        /// A null collection list yields zero rows.
        /// </summary>
        public override int ItemCount => _collections?.Count ?? 0;

        public CollectionsAdapter(List<Category> collections, Action<int> collectionPressedAction, bool isSeasonsDepartment)
        {
            _collectionPressedAction = collectionPressedAction;
            _collections = collections;
            _isSeasonsDepartment = isSeasonsDepartment;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            // Every holder this adapter creates is a CollectionViewHolder, so the cast succeeds
            // for its own holders.
            var collectionViewHolder = holder as CollectionViewHolder;
            var category = _collections[position];
            collectionViewHolder.Update(category);
            collectionViewHolder.ItemView.Invalidate();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.nml_collection_item, parent, false);
            // The seasons flag is fixed at construction and passed to every holder.
            _collectionsViewHolder = new CollectionViewHolder(itemView, NavigationViewHolder_OnClick, _isSeasonsDepartment);
            return _collectionsViewHolder;
        }

        private void NavigationViewHolder_OnClick(int index)
        {
            _collectionPressedAction(index);
        }

    }

    public class DepartmentViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// These services are resolved from Ioc.Default once per holder, when the holder is
        /// constructed.
        /// </summary>
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly TextView _departmentNameLabel;
        private readonly ImageView _departmentImageView;
        private readonly AView _departmentListItemSeparator;
        private readonly IFallBackImageLocator _fallBackImageLocator = Ioc.Default.GetRequiredService<IFallBackImageLocator>();
        public DepartmentViewHolder(AView itemView, System.Action<int> departmentPressedAction) : base(itemView)
        {
            _departmentNameLabel = itemView.FindViewById<TextView>(Resource.Id.department_name_text);
            _departmentImageView = itemView.FindViewById<ImageView>(Resource.Id.department_image);
            _departmentListItemSeparator = itemView.FindViewById<AView>(Resource.Id.department_list_item_separator);
            // BindingAdapterPosition is read at tap time, so a recycled holder reports its current
            // row, or -1 if unbound, which DepartmentsAdapter ignores.
            itemView.Click += (s, e) => departmentPressedAction(BindingAdapterPosition);
        }

        /// <summary>
        /// Rewrites the label, separator colour, label style and image on every bind, so a recycled
        /// holder shows only the new department.
        /// </summary>
        public void Update(Department department)
        {
            SetUpUi(department);
        }

        private void SetUpUi(Department department)
        {
            _departmentNameLabel.Text = department.Name;
            _departmentListItemSeparator.SetBackgroundColor(_colorResources.DepartmentItemSeparatorColor.ToAndroid());
            _androidLabelStyleApplicator.ApplyStyle(_departmentNameLabel, "DepartmentTitleLabel");
            // With circular images on, the department's CircularIcon is used if it has one;
            // otherwise a fallback drawable is looked up from the department URL. Both are
            // circle-cropped. With the setting off, DepartmentImage loads uncropped.
            if (_valueProvider.MakeNmlDepartmentImageCircular)
            {
                if (!string.IsNullOrEmpty(department.CircularIcon))
                {
                    // Glide requests are tied to the current activity's lifecycle.
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(department.CircularIcon).CircleCrop().Into(_departmentImageView);
                }
                else
                {
                    var img = _fallBackImageLocator.GetFallDrawable(department.Url);
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(img).CircleCrop().Into(_departmentImageView);
                }
            }
            else
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(department.DepartmentImage).Into(_departmentImageView);
            }
        }
    }
}
