using System.Collections.Generic;
using AlmeTix.Shared.SeoPills;

namespace AlmeTix.Shared.Plp.Item
{
    /// <summary>
    /// Seo Pill PLP item data
    /// </summary>
    public class SeoPillPlpItem : BasePlpItem
    {
        /// <summary>
        /// Only replacing the whole list raises a notification.
        /// </summary>
        private IReadOnlyList<SeoPillTileOption> _options;

        /// <summary>
        /// List of item options
        /// </summary>
        public IReadOnlyList<SeoPillTileOption> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }
    }
}
