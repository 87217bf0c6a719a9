/*
 * Shows one product image on a product page and reports taps on it back to the caller. The
 * constructors store a position, the content and a click callback; OnCreateView then inflates the
 * layout, links the click to that callback and picks where the image comes from. A clearance item
 * takes precedence over Content, and if neither is set a bundled placeholder drawable is shown.
 * Remote images are loaded into the ImageView with Glide from a URL built out of the chosen
 * media's base URL and a file name.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using System;
using AlmeTix.Shared.Models;
using Xamarin.Essentials;

namespace Next.Droid.Fragments.ProductPage
{
    public class ProductPageImageFragment : ProductPageBaseFragment
    {
        /// <summary>
        /// Index of this image, used to pick the file from MediaItems in the Content branch and
        /// passed back to imageClicked on tap.
        /// </summary>
        int position;
        Action<int> imageClicked;

        public ClearanceItemInfoItem ClearanceItemInfoItem { get; set; }

        public ProductPageImageFragment(int position, Content content, Action<int> imageClicked)
        {
            this.position = position;
            this.Content = content;
            this.imageClicked = imageClicked;
        }

        public ProductPageImageFragment(int position, Content content, Action<int> imageClicked, ClearanceItemInfoItem clearanceItemInfoItem) : this(position, content, imageClicked)
        {
            this.ClearanceItemInfoItem = clearanceItemInfoItem;
        }

        public Content Content { get; set; }
        public ImageView ProductImage { get; set; }

        protected override int LayoutResource => Resource.Layout.FragmentProductImage;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(LayoutResource, container, false);

            this.ProductImage = view.FindViewById<ImageView>(Resource.Id.ProductImage);

            // The callback receives the stored position, so the host can tell which page of the
            // image set was tapped.
            this.ProductImage.Click += (a, b) =>
            {
                imageClicked(position);
            };

            if (ClearanceItemInfoItem != null)
            {
                var media = this.ClearanceItemInfoItem.Media;
                // Only the first media item is used here, whatever the position, under the
                // "/sale/" path segment.
                var url = media?.ImageBaseUrl + "/sale/" + media?.MediaItems[0].FileName;
                // Strips every "sitemaps/" occurrence from the assembled URL.
                url = url.Replace("sitemaps/", string.Empty);

                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(url).Into(ProductImage);
            }
            else if (this.Content != null)
            {
                // Walks the content tree taking the first element at each level, so only the first
                // department, collection, story, spread and shot supply images.
                var media = this.Content?.Departments?[0].Collections?[0].Stories?[0].Spreads?[0].Shots?[0].Media;
                var url = media?.ImageBaseUrl + "/" + media?.ValidImageTypes[2] + media?.MediaItems[position].FileName;

                // The Glide load is posted to the UI thread of the hosting activity.
                this.Activity.RunOnUiThread(() =>
                {
                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(url).Into(ProductImage);
                });
            }
            else {
                // Neither source is set, so a bundled missing-image drawable is shown instead.
                ProductImage.SetImageResource(Resource.Drawable.Missing_Banner_Image);
            }

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
        }
    }
}
