/*
 * Lists a store's services in a RecyclerView, each row showing the service name beside a tick icon
 * when the service is available or an error icon when it is not. The adapter keeps the list it was
 * given by reference and inflates item_store_services rows into StoreLocatorServicesViewHolder,
 * which caches the two child views.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.StoreLocator
{
    public class StoreLocatorServicesAdapter : RecyclerView.Adapter
    {
        List<ServiceStore> services;

        public StoreLocatorServicesAdapter(List<ServiceStore> services)
        {
            this.services = services;
        }

        public override int ItemCount => services.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new StoreLocatorServicesViewHolder(LayoutInflater.From(parent.Context)
               .Inflate(Resource.Layout.item_store_services, parent, false));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var storeLocatorServicesViewHolder = holder as StoreLocatorServicesViewHolder;
            // Both branches set an icon, so a recycled row never keeps the previous service's
            // icon.
            if (services[position].Available)
            {
                storeLocatorServicesViewHolder.ServiceAvailableImageView.SetImageResource(Resource.Drawable.store_service_tick_icon);
            }
            else
            {
                storeLocatorServicesViewHolder.ServiceAvailableImageView.SetImageResource(Resource.Drawable.store_service_error_icon);
            }
            storeLocatorServicesViewHolder.ServiceNameTextView.Text = services[position].ServiceName;
        }
    }

    /// <summary>
    /// Looks up the name and icon views once per inflated row, so binding only assigns values.
    /// </summary>
    public class StoreLocatorServicesViewHolder : RecyclerView.ViewHolder
    {


        public TextView ServiceNameTextView { get; set; }

        public ImageView ServiceAvailableImageView;

        public StoreLocatorServicesViewHolder(View view) : base(view)
        {
            ServiceNameTextView = view.FindViewById<TextView>(Resource.Id.tvServiceName);
            ServiceAvailableImageView = view.FindViewById<ImageView>(Resource.Id.ivServiceAvailable);

        }
    }
}
