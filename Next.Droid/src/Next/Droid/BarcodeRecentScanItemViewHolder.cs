/*
 * Binds one recent barcode scan result (a ProductStyle) to a list row: image, name, price, code
 * and a "view item" button. The RecyclerView adapter creates the holder with a callback, calls
 * InitViewHolder for each bind and PrepareForReuse before the next bind. The image URL is built
 * from the style's media data, and the style's plain ImageUrl is used when that yields nothing. A
 * button tap reports this holder and the position stored at bind time to the callback.
 */
using System;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using AlmeTix.Android.Controls;
using AlmeTix.Shared.Models;
using Xamarin.Essentials;

namespace Next.Droid;

public class BarcodeRecentScanItemViewHolder : RecyclerView.ViewHolder
{
    private ResizableImageView productImageView;
    private TextView itemDescriptionTextView;
    private TextView itemPriceTextView;
    private TextView itemCodeTextView;
    private Button viewItemButton;
    /// <summary>
    /// Callback from the owner, given this holder and the bound position when the button is tapped;
    /// it may be null, in which case taps do nothing.
    /// </summary>
    private Action<BarcodeRecentScanItemViewHolder, int> viewItemAction;

    /// <summary>
    /// Stays -1 until InitViewHolder stores a real adapter position.
    /// </summary>
    private int itemPosition = -1;

    public BarcodeRecentScanItemViewHolder(View itemView, Action<BarcodeRecentScanItemViewHolder, int> viewItemAction) : base(itemView)
    {
        this.viewItemAction = viewItemAction;

        this.productImageView = itemView.FindViewById<ResizableImageView>(Resource.Id.productImageView);
        this.itemDescriptionTextView = itemView.FindViewById<TextView>(Resource.Id.itemDescriptionTextView);
        this.itemPriceTextView = itemView.FindViewById<TextView>(Resource.Id.itemPriceTextView);
        this.itemCodeTextView = itemView.FindViewById<TextView>(Resource.Id.itemCodeTextView);
        this.viewItemButton = itemView.FindViewById<Button>(Resource.Id.viewItemButton);
    }

    /// <summary>
    /// Position is stored so the click handler can report it without asking the adapter later.
    /// </summary>
    public void InitViewHolder(ProductStyle style, int position)
    {
        this.itemPosition = position;

        // The second valid image type; a ValidImageTypes list with fewer than two entries falls
        // back to empty.
        var imageType = style?.Media?.ValidImageTypes.ElementAtOrDefault(1) ?? string.Empty;
        var fileName = style?.Media?.MediaItems?.FirstOrDefault((m) => m.Type == "image")?.FileName ?? string.Empty;
                
        // With base "b", type "t/" and file "f.jpg" this gives "b/t/f.jpg"; when Media is null
        // every part is null or empty and the result is just "/".
        var imageUrl = style?.Media?.ImageBaseUrl + "/" + imageType + fileName;
        // Trimming turns the bare "/" into an empty string, so the fallback below runs; a null
        // base with a file name still gives a non-empty "/f.jpg".
        imageUrl = imageUrl.TrimEnd('/');

        if (string.IsNullOrEmpty(imageUrl))
        {
            imageUrl = style?.ImageUrl ?? string.Empty;
        }

        this.productImageView.ContentDescription = style?.Name ?? string.Empty;
        // Glide refuses to start a load tied to a destroyed activity, so the load is skipped in
        // that case and the previous image stays.
        if (!string.IsNullOrEmpty(imageUrl) && !Xamarin.Essentials.Platform.CurrentActivity.IsDestroyed)
        {
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(imageUrl).Into(this.productImageView);
        }

        this.itemDescriptionTextView.Text = style?.Name ?? string.Empty;
        this.itemPriceTextView.Text = style?.FormattedCost ?? string.Empty;
        this.itemCodeTextView.Text = style?.Target ?? string.Empty;

        // A handler is added on every bind, so PrepareForReuse must run before the next
        // InitViewHolder or one tap will invoke the callback several times.
        this.viewItemButton.Click += ViewItemButton_Click;
    }

    public void PrepareForReuse()
    {
        if (this.viewItemButton != null)
        {
            this.viewItemButton.Click -= ViewItemButton_Click;
        }
    }

    private void ViewItemButton_Click(object sender, EventArgs e)
    {
        this.viewItemAction?.Invoke(this, this.itemPosition);
    }
}
