/*
 * Scrolls the list to the first selected option whenever the adapter reports a full data change.
 * The adapter is captured in the constructor, so it must already be set on the RecyclerView.
 */
using System.Linq;
using AndroidX.RecyclerView.Widget;
using TelmeZo.DataContext;

namespace Next.Droid.Adapters.SofasBedsChairs;

public class OptionFragmentDataSetObserver : RecyclerView.AdapterDataObserver
{
    private readonly RecyclerView recyclerView;
    private readonly RecyclerView.Adapter adapter;

    public OptionFragmentDataSetObserver(RecyclerView recyclerView)
    {
        this.recyclerView = recyclerView;
        adapter = recyclerView.GetAdapter();
    }

    public override void OnChanged()
    {
        base.OnChanged();

        // Positions are matched by index against SBCDataContext.Current's flattened option list,
        // and the loop stops at the first selected entry.
        for (int i = 0; i < adapter.ItemCount; i++)
        {
            var selectedOption = SBCDataContext.Current.OptionSectionsFlattenedList.ElementAtOrDefault(i);

            if (selectedOption.Selected)
            {
                recyclerView.SmoothScrollToPosition(i);

                return;
            }
        }
    }
}
