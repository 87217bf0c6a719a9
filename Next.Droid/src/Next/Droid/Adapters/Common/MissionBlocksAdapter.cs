/*
 * RecyclerView adapter that shows each MissionBlock as a grid cell. Every cell uses a single
 * layout, and its view holder receives the block's name, image and API URL plus the department
 * name that all cells share.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Shared.Models;
using Android.Views;
using System.Linq;
using Next.Droid.Adapters.MissionBlocks;

namespace Next.Droid.Adapters.Common
{
    public class MissionBlocksAdapter : RecyclerView.Adapter
    {
        private readonly IReadOnlyList<MissionBlock> _missionBlocks;
        private readonly string _departmentName;

        public MissionBlocksAdapter(IReadOnlyList<MissionBlock> missionBlocks, string departmentName)
        {
            _missionBlocks = missionBlocks;

            _departmentName = departmentName;
        }

        public override int ItemCount => _missionBlocks.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // There is only one view type. The cell is inflated without being attached to parent,
            // because RecyclerView adds it itself.
            return new MissionBlockViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.missionblock_grid_cell, parent, false));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The item at the bound position supplies the fields passed to SetupBlock.
            var missionBlock = _missionBlocks.ElementAtOrDefault(position);

            (holder as MissionBlockViewHolder).SetupBlock(missionBlock.Name, missionBlock.Image, missionBlock.ApiUrl, _departmentName);
        }
    }
}
