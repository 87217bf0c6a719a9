/*
 * Product review fragment that adds no behaviour of its own, passing creation and view inflation
 * straight to ProductPageBaseFragment.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Nfc;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.BottomSheet;
using Newtonsoft.Json;
using Next.Droid;
using Next.Droid.Activities;
using Next.Droid.Adapters.ProductPage;
using Next.Droid.Fragments;
using Next.Droid.Platform.Controls;
using System.Reactive.Linq;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels;
using Xamarin.Essentials;

namespace Next.Droid.Fragments.ProductPage
{
    public class ProductReviewFragment : ProductPageBaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Despite its name, this variable holds the View returned by the base, which is
            // returned unchanged.
            var viewModel = base.OnCreateView(inflater, container, savedInstanceState);
            return viewModel;
        }
    }
}
