/*
 * Declares per-search SEO pill state: ResetPills loads a search title and pills, after which
 * CreateTile builds the tile for a given position.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.SeoPills
{
    public interface ISeoPillContext
    {
        bool ShouldInjectTiles { get; }
        int TileFrequency { get; }
        int TileAppearances { get; }

        void ResetPills(string searchTitle, IReadOnlyList<SeoPill> seoPills);

        SeoPillTile CreateTile(int position);
    }
}
