/*
 * Holds one recommendation cell whose image, frame, title label and price label are looked up and
 * styled once in the constructor; the adapter then binds data into them. Taps reach OnClick
 * through IntelliTouchListener, which consumes touch events and calls CallOnClick when a press is
 * released within 1000 ms. OnClick then hands LayoutPosition to the adapter's async callback.
 */
using System;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.Interfaces;

namespace Next.Droid.Adapters.IntelligentRecommendation
{
    public class IntelligentRecommendationViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        
        Func<int, Task> intellRecItem_OnClickAsync;
        
        public ImageView IntellRecImage { get; set; }
        public FrameLayout IntellRecImageFrame { get; set; }
        public TextView IntellRecPriceText { get; set; }
        public TextView IntellRecTitleText { get; set; }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java instance. No views or callback are
        /// set here, which is why OnClick checks the callback for null.
        /// </summary>
        protected IntelligentRecommendationViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IntelligentRecommendationViewHolder(View itemView, Func<int, Task> intellRecItem_OnClickAsync) : base(itemView)
        {
            IntellRecImage = itemView.FindViewById<ImageView>(Resource.Id.IntellRecImage);
            IntellRecImageFrame = itemView.FindViewById<FrameLayout>(Resource.Id.IntellRecImageFrame);
            IntellRecPriceText = itemView.FindViewById<TextView>(Resource.Id.IntellRecPriceText);
            IntellRecTitleText = itemView.FindViewById<TextView>(Resource.Id.IntellRecTitleText);

            _labelStyleApplicator.ApplyStyle(IntellRecTitleText,"IntelligentRecommendationsCollectionViewCellRecommendationTitleLabel");
            _labelStyleApplicator.ApplyStyle(IntellRecPriceText, "IntelligentRecommendationsCollectionViewCellRecommendationPriceLabel");

            this.intellRecItem_OnClickAsync = intellRecItem_OnClickAsync;
            itemView.SetOnClickListener(this);
            itemView.SetOnTouchListener(new IntelliTouchListener());
        }

        /// <summary>
        /// Clears both the bitmap and the background, so a recycled cell shows nothing of its
        /// previous item.
        /// </summary>
        public void ReleaseImage()
        {
            IntellRecImage.SetImageBitmap(null);
            IntellRecImage.SetBackgroundResource(0);
        }

        public async void OnClick(View v)
        {
            // The click listener is set only on itemView, so item clicks work only while the
            // layout root carries the intellRecHolderLayout id.
            if (v.Id == Resource.Id.intellRecHolderLayout && intellRecItem_OnClickAsync != null)
            {
                await intellRecItem_OnClickAsync(LayoutPosition);
            }
        }
    }
}
