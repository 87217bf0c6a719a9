/*
 * Updates accessibility labels for a sequence of colour popup options.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.ColorPopup
{
    public interface IColorPopupAccessibilityService
    {
        void UpdateAccessibilityLabels(IEnumerable<ColorPopupOption> colors);
    }
}
