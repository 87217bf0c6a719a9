/*
 * Shows gallery images by URL in a RecyclerView and tracks which one is selected. A tap records
 * the previous and new selection, reports the position through ItemSelectedCallback and rebinds
 * every row. In tablet mode this leaves only the selected image with the highlighted border.
 * Positions pass from binding to clicks through each item view's Tag.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Xamarin.Essentials;
using Bumptech.Glide;
using TelmeZo.Infrastructure;

namespace Next.Droid.Adapters.ProductPage
{
	public class ImageZoomAdapter : RecyclerView.Adapter
	{
		public delegate void OnItemClick(int itemPostion);
		public OnItemClick ItemSelectedCallback { get; set; }
		readonly Activity parentActivity;
		/// <summary>
		/// Both indices start at 0, so the first image is drawn as selected until a tap changes it.
		/// </summary>
		public int PreviousSelectionIdx;
		public int SelectedItemIdx;
		public List<string> GalleryUrls;


		public ImageZoomAdapter(List<string> galleryUrls, Activity parentActivity) : base()
		{
			GalleryUrls = galleryUrls;
			this.parentActivity = parentActivity;
		}

		/// <summary>
		/// A null URL list yields zero items instead of failing.
		/// </summary>
		public override int ItemCount => GalleryUrls == null ? 0 : GalleryUrls.Count;

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).
						Inflate(Resource.Layout.image_zoom_item, parent, false);
			ImageZoomViewHolder viewHolder = new ImageZoomViewHolder(itemView);
			// The handler reads Tag, which OnBindViewHolder sets to the position last bound to
			// this holder. ItemSelectedCallback must be assigned before the first tap. Example:
			// with 0 selected, tapping the third image sets Previous to 0 and Selected to 2, calls
			// back with 2, and the full rebind moves the border.
			itemView.Click += delegate {
				PreviousSelectionIdx = SelectedItemIdx;
				SelectedItemIdx = (int)viewHolder.ItemView.Tag;
				ItemSelectedCallback.Invoke((int)viewHolder.ItemView.Tag);
				NotifyDataSetChanged();
			};
			return viewHolder;
		}
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var viewHolder = (ImageZoomViewHolder)holder;
			if (viewHolder != null)
			{
				Glide
				.With(Xamarin.Essentials.Platform.CurrentActivity)
				.Load(GalleryUrls[position])
				.Into(viewHolder.imageView);
				viewHolder.ItemView.Tag = position;
				// Labels are one-based, so position 0 reads Photo 1.
				viewHolder.ItemView.ContentDescription = string.Format("Photo {0}", position + 1);

				if (DeviceDetail.Current.Client.AppMode == AppMode.Tablet)
				{
					if (position == SelectedItemIdx)
					{
						viewHolder.imageView.SetBackgroundResource(Resource.Drawable.chat_img_device_border);
					}
					else
					{
						viewHolder.imageView.SetBackgroundResource(Resource.Drawable.gallery_img_device_transparent_border);
					}
				}

			}
		}
	}

	public class ImageZoomViewHolder : RecyclerView.ViewHolder
	{
		public ImageView imageView;

		public ImageZoomViewHolder(View itemView) : base(itemView)
		{
			imageView = itemView.FindViewById<ImageView>(Resource.Id.gallery_img_img);
		}
	}

}
