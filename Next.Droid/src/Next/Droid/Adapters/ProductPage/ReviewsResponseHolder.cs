/*
 * Caches the three text views of a review response row: who replied, when, and what they wrote.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Controls;

namespace Next.Droid.Adapters.ProductPage {
    public class ReviewsResponseHolder : RecyclerView.ViewHolder {
        public TextViewWithCustomFont ResponseFrom;
        public TextViewWithCustomFont ResponseDate;
        public TextViewWithCustomFont ResponseText;

        public ReviewsResponseHolder(Android.Views.View view) : base(view) {
            // Each cast throws if the view under that id is not a TextViewWithCustomFont; a
            // missing id yields null.
            ResponseFrom = (TextViewWithCustomFont)view.FindViewById(lt.next.productpage.Resource.Id.ReviewResponseFrom);
            ResponseDate = (TextViewWithCustomFont)view.FindViewById(lt.next.productpage.Resource.Id.ReviewResponseDate);
            ResponseText = (TextViewWithCustomFont)view.FindViewById(lt.next.productpage.Resource.Id.ReviewResponseText);
        }
    }
}
