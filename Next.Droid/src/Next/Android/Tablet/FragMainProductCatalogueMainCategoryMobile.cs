/*
 * Declares a fragment based on FragBaseProductCatalogueMainCategory that only holds public
 * references to a RecyclerView, a SubCategoryRecyclerViewAdapter and a
 * StaggeredGridLayoutManagerWorkaround, and none of them is set or used here.
 */
using AndroidX.RecyclerView.Widget;
using TelmeZo.Adapters;
using TelmeZo.Interfaces;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ViewModels;
using WeakEvent;
using Android.OS;
using Android.Runtime;
using Android.Views;
using TelmeZo.Views;

namespace Next.Android.Tablet
{
    public class FragMainProductCatalogueMainCategoryMobile : FragBaseProductCatalogueMainCategory
    {
        public RecyclerView ProductCatalogueMainCategoryRecyclerView;
        public SubCategoryRecyclerViewAdapter ProductCategoryRecyclerViewScrollDepthViewAdaptor;
        public StaggeredGridLayoutManagerWorkaround sglm;

    }
}
