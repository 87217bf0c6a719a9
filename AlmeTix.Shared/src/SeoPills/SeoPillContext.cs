using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using TinyMessenger;
using Xamarin.Forms;

namespace AlmeTix.Shared.SeoPills
{
    /// <summary>
    /// SEO pill tiles for a product list: shown when the PlpSeoPillTiles feature is on and the
    /// search has pills, every TileFrequency items, at most TileAppearances times (brand values).
    /// A pill searches for its title followed by the search title.
    /// </summary>
    public class SeoPillContext : ISeoPillContext
    {
        private readonly IFeatureService _featureService;
        private readonly IAppValueProvider _valueProvider;
        private readonly ITinyMessengerHub _messengerHub;
        private string _searchTitle;
        private IReadOnlyList<SeoPill> _seoPills = Array.Empty<SeoPill>();

        public SeoPillContext(IFeatureService featureService, IAppValueProvider valueProvider, ITinyMessengerHub messengerHub)
        {
            _featureService = featureService;
            _valueProvider = valueProvider;
            _messengerHub = messengerHub;
        }

        public bool ShouldInjectTiles => _seoPills.Count > 0 && TileFrequency > 0 && TileAppearances > 0
            && _featureService.IsFeatureActive(FeatureConstants.PlpSeoPillTiles);

        public int TileFrequency => _valueProvider.PlpSeoPillsTileFrequency;

        public int TileAppearances => _valueProvider.PlpSeoPillsTileAppearances;

        public void ResetPills(string searchTitle, IReadOnlyList<SeoPill> seoPills)
        {
            _searchTitle = searchTitle;
            _seoPills = seoPills ?? Array.Empty<SeoPill>();
        }

        /// <summary>
        /// Each later tile starts one pill further on, so repeated tiles lead with other pills.
        /// </summary>
        public SeoPillTile CreateTile(int position)
        {
            var start = _seoPills.Count == 0 ? 0 : (TileFrequency > 0 ? position / TileFrequency : 0) % _seoPills.Count;
            var searchTitle = _searchTitle;
            return new SeoPillTile
            {
                Options = _seoPills.Skip(start).Concat(_seoPills.Take(start)).Select(pill => new SeoPillTileOption
                {
                    Pill = pill,
                    SearchTitle = searchTitle,
                    Command = new Command(() => _messengerHub.PublishAsync(new PerformKeywordSearchMessage(
                        string.IsNullOrEmpty(searchTitle) ? pill.Title : $"{pill.Title} {searchTitle}")))
                }).ToList()
            };
        }
    }
}
