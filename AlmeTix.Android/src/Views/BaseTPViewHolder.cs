/*
 * Base RecyclerView view holder that inflates its item layout from a resource id. The view is not
 * attached to the parent, which is left to RecyclerView.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace AlmeTix.Android.Views;

public abstract class BaseTPViewHolder : RecyclerView.ViewHolder
{
    /// <summary>
    /// The runtime uses this constructor to wrap an existing Java object.
    /// </summary>
    public BaseTPViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public BaseTPViewHolder(Context context, int layoutResource, ViewGroup parent) : base(Inflate(context, layoutResource, parent))
    {
    }

    /// <summary>
    /// This is a static helper because it runs inside the base constructor call, before any
    /// instance exists.
    /// </summary>
    static View Inflate(Context context, int layoutResource, ViewGroup parent) => LayoutInflater.FromContext(context).Inflate(layoutResource, parent, false);
}
