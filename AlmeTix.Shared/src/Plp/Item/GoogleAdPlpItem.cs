using System.Collections.Generic;

namespace AlmeTix.Shared.Plp.Item
{
    /// <summary>
    /// Ad slot tile in the product list. Both values raise change notifications, so bound views see
    /// later assignments.
    /// </summary>
    public class GoogleAdPlpItem : BasePlpItem
    {
        private string _adUnitId;
        private Dictionary<string, string> _customTargets;

        /// <summary>
        /// AdMob Ad Unit ID
        /// </summary>
        public string AdUnitId
        {
            get => _adUnitId;
            set => SetProperty(ref _adUnitId, value);
        }

        /// <summary>
        /// Custom taggets to target a specific group
        /// </summary>
        public Dictionary<string, string> CustomTargets
        {
            get => _customTargets;
            set => SetProperty(ref _customTargets, value);
        }
    }
}
