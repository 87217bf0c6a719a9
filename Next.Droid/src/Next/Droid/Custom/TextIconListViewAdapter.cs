using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Next.Droid.Platform.Interfaces;

namespace Next.Droid.Custom
{
    /// <summary>
    /// List view adapter over rows that draw themselves: each IListViewItem inflates or reuses its
    /// own view and names its view type.
    /// </summary>
    public class TextIconListViewAdapter : ArrayAdapter<IListViewItem>
    {
        public TextIconListViewAdapter(Context context, List<IListViewItem> items) : base(context, 0, items)
        {
        }

        public override int GetItemViewType(int position) => GetItem(position).GetViewType();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetItem(position).GetView(LayoutInflater.From(Context), convertView);
        }
    }
}
