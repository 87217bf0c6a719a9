/*
 * Maps a read-only list of custom colour item view models into a read-only list of colour popup
 * options.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Pdp;

namespace AlmeTix.Shared.ColorPopup
{
    public interface IColorPopupMappingService
    {
        IReadOnlyList<ColorPopupOption> MapCustomColorItemViewModelToProductColorPopupOption(IReadOnlyList<CustomColorItemViewModel> customColorItems);
    }
}
