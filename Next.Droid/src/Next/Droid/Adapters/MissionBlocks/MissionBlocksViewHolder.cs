/*
 * Holds one row whose content is a nested RecyclerView of mission blocks. Each Update builds a new
 * MissionBlocksAdapter from the given list and department name, attaches it, and picks a two- or
 * three-column grid from the screen's current width and height. The stored Context is needed
 * because a new GridLayoutManager is created on every update.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Adapters.Common;
using Next.Droid.Platform.Controls;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.MissionBlocks {
    public class MissionBlocksViewHolder : RecyclerView.ViewHolder {
        private readonly RecyclerView _missionBlocksRecyclerView;
        private readonly Context _context;

        public MissionBlocksViewHolder(View itemView, Context context) : base(itemView) {
            _missionBlocksRecyclerView = itemView.FindViewById<RecyclerView>(lt.next.missionblocks.Resource.Id.MissionBlocksRecyclerView);
            _context = context;
        }

        public void Update(IReadOnlyList<MissionBlock> missionBlocks, string departmentName) {
            SetupBlocks(missionBlocks, departmentName);
        }
        
        /// <summary>
        /// The margin decoration is added only once, so repeated updates of a recycled holder
        /// keep the same margins.
        /// </summary>
        private void SetupBlocks(IReadOnlyList<MissionBlock> missionBlocks, string departmentName) {
            // Turning off nested scrolling keeps the inner grid from scrolling on its own inside
            // its parent list.
            _missionBlocksRecyclerView.NestedScrollingEnabled = false;
            _missionBlocksRecyclerView.HasFixedSize = true;
            var missionBlocksAdapter = new MissionBlocksAdapter(missionBlocks, departmentName);
            _missionBlocksRecyclerView.SetAdapter(missionBlocksAdapter);
            if (_missionBlocksRecyclerView.ItemDecorationCount == 0) {
                _missionBlocksRecyclerView.AddItemDecoration(new MarginItemDecoration(30, 30, 25, 25));
            }

            // A screen whose width is strictly greater than its height gets three columns. Equal
            // sides, or a null Resources or DisplayMetrics that makes the lifted comparison false,
            // fall back to two.
            if (_context.Resources?.DisplayMetrics?.WidthPixels > _context.Resources?.DisplayMetrics?.HeightPixels) {
                _missionBlocksRecyclerView.SetLayoutManager(new GridLayoutManager(_context, 3));
            }
            else {
                _missionBlocksRecyclerView.SetLayoutManager(new GridLayoutManager(_context, 2));
            }
        }
    }
}
