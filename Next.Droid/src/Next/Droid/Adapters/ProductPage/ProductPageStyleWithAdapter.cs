/*
 * Lists "styled with" products in a RecyclerView, each with an image, name and cost, and tracks
 * which one is selected. Each row's position is stored in its view's Tag when bound, and the click
 * handler reads it back. A click updates the previous and current indexes, calls StyleSelected and
 * sends an analytics select-item event for that style. SelectItem changes the selection and sends
 * the event without calling StyleSelected. Styles must be set before the list shows any rows;
 * until then the count is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Essentials;

namespace Next.Droid.Adapters.ProductPage
{

    public class ProductPageStyleWithAdapter : RecyclerView.Adapter
    {
        public delegate void SelectionCallback(ProductStyle selectedStyle);

        private IAnalyticsService _analyticsProvider =
            Ioc.Default.GetRequiredService<IAnalyticsService>();

        private IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();

        /// <summary>
        /// Invoked on every row click without a null check, so the owner is expected to set it.
        /// </summary>
        public SelectionCallback StyleSelected { get; set; }

        public List<ProductStyle> Styles = null;

        public string StyleWithType { get; set; }

        /// <summary>
        /// PreviousSelectionIdx holds the old index each time the selection changes, through a
        /// click or SelectItem.
        /// </summary>
        public int PreviousSelectionIdx = 0;
        public int SelectedItemIdx = 0;

        public override int ItemCount => Styles?.Count() ?? 0;

        public ProductPageStyleWithAdapter()
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var firstStyleWithHolder = holder as ProductPageStyleWithHolder;
            if (firstStyleWithHolder != null)
            {
                // Holders are reused, so the old image is cleared before Glide loads the new one.
                firstStyleWithHolder.ReleaseImage();

                var style = Styles[position];

                Glide
                    .With(Xamarin.Essentials.Platform.CurrentActivity)
                    .Load(style.CollectionViewImageUrl)
                    .Into(firstStyleWithHolder.StyleImage);

                firstStyleWithHolder.StyleDescriptionText.Text = style.Name;
                firstStyleWithHolder.StyleWithCostText.Text = style.FormattedCost;
                // The click handler is attached once per holder, so it reads the current position
                // from this Tag rather than capturing it.
                firstStyleWithHolder.ItemView.Tag = position;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // inflate the view holder and set an onclick listener and the tag
            var itemView = LayoutInflater.From(parent.Context).Inflate(
                Resource.Layout.style_with_item, parent, false);
            var viewHolder = new ProductPageStyleWithHolder(itemView);

            // StyleSelected runs before the analytics event is sent.
            itemView.Click += (o, s) =>
            {
                PreviousSelectionIdx = SelectedItemIdx;
                SelectedItemIdx = (int)viewHolder.ItemView.Tag;

                StyleSelected(Styles[SelectedItemIdx]);

                SendUpdatedRecommendations(SelectedItemIdx);
            };

            return viewHolder;
        }

        public void SelectItem(int index)
        {
            PreviousSelectionIdx = SelectedItemIdx;
            SelectedItemIdx = index;

            SendUpdatedRecommendations(index);
        }

        /// <summary>
        /// Sends one select-item analytics event for the style at position, with list_name
        /// "styled_with". A position with no style sends nothing.
        /// </summary>
        void SendUpdatedRecommendations(int position)
        {
            var styleWith = Styles.ElementAtOrDefault(position);

            if (styleWith != null)
            {
                var styles = new List<RecommendedItem>();
                // If the whole string isn't a number, the text before " -" is tried, so "12.00 -
                // 20.00" gives 12. If both attempts fail, the price stays 0.
                if(!double.TryParse(styleWith.Price, out var price))
                    double.TryParse(styleWith.Price.Split(" -").FirstOrDefault(), out price);
                if(!double.TryParse(styleWith.OriginalPrice, out var originalPrice))
                    double.TryParse(styleWith.OriginalPrice.Split(" -").FirstOrDefault(), out originalPrice);
                styles.Add(new RecommendedItem(styleWith.Name, styleWith.ImageUrl, string.Empty, price,
                                               styleWith.Target, string.Empty, 0, originalPrice));
                var data = new Dictionary<object, object>();
                data.Add("list_name", "styled_with");
                _analyticsProvider.SendEventToFirebase(_firebaseStrings.SelectItem, styles, data);
            }
        }
    }

    /// <summary>
    /// Holds the image and the two text views of one style row, found once when the holder is
    /// created.
    /// </summary>
    public class ProductPageStyleWithHolder : RecyclerView.ViewHolder
    {
        public ImageView StyleImage { get; set; }
        public Android.Widget.TextView StyleDescriptionText { get; set; }
        public Android.Widget.TextView StyleWithCostText { get; set; }
        public Android.Widget.FrameLayout ImageFrame { get; set; }
        protected ProductPageStyleWithHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        { }

        public ProductPageStyleWithHolder(View itemView) : base(itemView)
        {
            StyleImage = itemView.FindViewById<ImageView>(Resource.Id.styleImageView);

            StyleDescriptionText = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.styleDescText);
            StyleWithCostText = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.styleCostText);
        }

        /// <summary>
        /// Removes both the bitmap and the background so a reused row shows nothing until its new
        /// image loads.
        /// </summary>
        public void ReleaseImage()
        {
            StyleImage.SetImageBitmap(null);
            StyleImage.SetBackgroundResource(0);
        }
    }
}
