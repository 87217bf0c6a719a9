using Android.Views;

namespace Next.Droid.Platform.Interfaces
{
    /// <summary>
    /// A row of a plain list view that builds its own view.
    /// </summary>
    public interface IListViewItem
    {
        View GetView(LayoutInflater inflater, View convertView);

        int GetViewType();
    }
}
