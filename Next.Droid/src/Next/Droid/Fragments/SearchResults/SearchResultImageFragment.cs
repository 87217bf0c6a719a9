using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Bumptech.Glide;
using Next.Droid.Platform.Controls;
using System;
using AlmeTix.Android.Controls;
using AlmeTix.Shared.Enumerations;
using static AlmeTix.Shared.Helpers.Numerics;
using Xamarin.Essentials;
using ResizableImageView = Next.Droid.Platform.Controls.ResizableImageView;

namespace Next.Droid.Fragments.SearchResults
{
    public class SearchResultImageFragment : Fragment
    {
        private readonly int position;
        private readonly string imageUrl;
        private readonly Orientation imageOrientation;
        private SearchResultView parentSearchResultView;
        private ResizableImageView image;

        public SearchResultImageFragment(int position, string imageUrl, Orientation imageOrientation, SearchResultView parentSearchResultView)
        {
            this.position = position;
            this.imageUrl = imageUrl;
            this.imageOrientation = imageOrientation;
            this.parentSearchResultView = parentSearchResultView;
            // Avoid unnecessary refreshes of the fragment.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            image = new ResizableImageView(container.Context, imageOrientation);

            // A random view id, so several image fragments in one parent are unlikely to share an
            // id. Uniqueness is not guaranteed.
            image.Id = Rand.Next();
            image.Tag = "ColourwayImage";
            // The height starts at 0. The resizable image view is constructed with the orientation
            // and sizes itself from that.
            image.LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0);
            image.Click += OnClick;
            // The memory cache is skipped, so each view creation reloads the image. Glide is bound
            // to the current activity rather than this fragment.
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imageUrl).SkipMemoryCache(true).Into(image);

            return image;
        }

        public override void OnDetach()
        {
            // The instance is retained, so the parent view, and with it the old activity, is
            // released when the fragment leaves that activity.
            parentSearchResultView = null;
            base.OnDetach();
        }

        private void OnClick(object sender, EventArgs e)
        {
            // Tapping the image selects the whole result item in its parent view, which is gone
            // once the fragment has left the activity that parent belonged to.
            parentSearchResultView?.SelectItem();
        }
    }
}
