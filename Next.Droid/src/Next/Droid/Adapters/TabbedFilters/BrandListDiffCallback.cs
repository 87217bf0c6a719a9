/*
 * Two DiffUtil callbacks with the same logic compare an old and a new list of filter options, so
 * that a RecyclerView rebinds only the rows that changed. The first takes the shared FilterOption
 * model and the second takes the Epm FilterOption alias. Rows count as the same item when their
 * Name matches, and their contents count as equal when Selected matches. One exception applies: a
 * leading "SearchBar" entry whose Value has just been emptied is reported as changed.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Shared.Models;
using EpmFilterOption = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels.FilterOption;

namespace Next.Droid.Adapters.TabbedFilters
{
    public class BrandListDiffCallback : DiffUtil.Callback
    {
        private List<FilterOption> oldList;
        private List<FilterOption> newList;

        public BrandListDiffCallback(List<FilterOption> oldList, List<FilterOption> newList)
        {
            this.oldList = oldList;
            this.newList = newList;
        }

        public override int NewListSize => newList.Count;

        public override int OldListSize => oldList.Count;

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            // ElementAtOrDefault yields null for an index outside the list, and ?. carries that
            // null through, so two missing rows compare as the same item (null == null).
            return oldList.ElementAtOrDefault(oldItemPosition)?.Name == newList.ElementAtOrDefault(newItemPosition)?.Name;
        }

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            // Only the search-bar row at position 0 in both lists gets this check; a search term
            // going from "ab" to "" must rebind that row, because the Selected comparison below
            // would not detect it.
            if (oldItemPosition == 0 && newItemPosition == 0 && oldList.FirstOrDefault()?.Name == "SearchBar") {
                if (string.IsNullOrEmpty(newList.FirstOrDefault()?.Value) && !string.IsNullOrEmpty(oldList.First().Value)) {
                    return false;
                }
            }
            // Every other row, and a search bar whose text was not just cleared, is compared only
            // by Selected, so changes to Value alone go unnoticed.
            return oldList.ElementAtOrDefault(oldItemPosition)?.Selected == newList.ElementAtOrDefault(newItemPosition)?.Selected;
        }
    }

    /// <summary>
    /// Same rules as BrandListDiffCallback, applied to the Epm FilterOption list that
    /// FilterOptionsAdapterV2 holds.
    /// </summary>
    public class BrandListDiffCallbackV2 : DiffUtil.Callback
    {
        private List<EpmFilterOption> oldList;
        private List<EpmFilterOption> newList;

        public BrandListDiffCallbackV2(List<EpmFilterOption> oldList, List<EpmFilterOption> newList)
        {
            this.oldList = oldList;
            this.newList = newList;
        }

        public override int NewListSize => newList.Count;

        public override int OldListSize => oldList.Count;

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList.ElementAtOrDefault(oldItemPosition)?.Name == newList.ElementAtOrDefault(newItemPosition)?.Name;
        }

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            // Same search-bar case: a non-empty old Value followed by an empty or null new Value
            // forces the row to rebind.
            if (oldItemPosition == 0 && newItemPosition == 0 && oldList.FirstOrDefault()?.Name == "SearchBar") {
                if (string.IsNullOrEmpty(newList.FirstOrDefault()?.Value) && !string.IsNullOrEmpty(oldList.First().Value)) {
                    return false;
                }
            }
            return oldList.ElementAtOrDefault(oldItemPosition)?.Selected == newList.ElementAtOrDefault(newItemPosition)?.Selected;
        }
    }
}
