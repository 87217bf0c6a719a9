/*
 * Opens super zoom on a product's images starting at Index. It carries zoom and thumbnail URL
 * lists plus callbacks for item selection and for closing.
 */
using System;
using System.Collections.Generic;
using TinyMessenger;

namespace AlmeTix.Shared.Messages;

public class SuperZoomMessage : ITinyMessage
{
    /// <summary>
    /// The empty-list initializers run first, but the constructor then overwrites both lists with
    /// its arguments, which may be null.
    /// </summary>
    public List<string> ImageZoomUrls { get; set; } = new();
    public List<string> ThumbnailUrls { get; set; } = new();
    
    public SuperZoomMessage(List<string> imageZoomUrls, List<string> thumbnailUrls, int index, string productTitle, string itemNumber, Action<int, int> itemSelectedCallback, Action superzoomClosedCallback)
    {
        Index = index;
        Title = productTitle;
        ImageZoomUrls = imageZoomUrls;
        ThumbnailUrls = thumbnailUrls;
        ItemNumber = itemNumber;
        ItemSelectedCallback = itemSelectedCallback;
        SuperzoomClosedCallback = superzoomClosedCallback;
    }
    
    public object Sender { get; }
    public string Title { get; set; }
    public string ItemNumber { get; set; }
    public int Index  { get; set; }
    public Action<int,int> ItemSelectedCallback { get; set; }
    public Action SuperzoomClosedCallback { get; set; }
}
