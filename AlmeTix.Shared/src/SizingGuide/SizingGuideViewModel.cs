using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.SizingGuide
{
    /// <summary>
    /// The Forms sizing guide (SizingGuidePage) of one item: logo, fit switches, links, tables and
    /// how to measure, from the guide the catalogue returned. The first fit is selected to start
    /// with; each change of fit is tracked.
    /// </summary>
    public class SizingGuideViewModel : BaseViewModel, ISizingGuideViewModel
    {
        private readonly IAnalyticsService _analyticsService;
        private bool _valid;
        private IReadOnlyList<SizeGuideLinks> _links = new List<SizeGuideLinks>();
        private HowToMeasure _measureInstructions;
        private BrandLogo _logo;
        private IReadOnlyList<SizeGuideSwitch> _switches = new List<SizeGuideSwitch>();
        private IReadOnlyList<SizeGuideTable> _sizeGuideTables = new List<SizeGuideTable>();
        private SizeGuideSwitch _currentSwitch;

        public SizingGuideViewModel(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
            ScreenName = "Sizing Guide";
            PixelScreenName = Constants.PixelTrackingConstants.SizingGuidePage;
        }

        public string Title => "Sizing Guide";

        public string ItemNumber { get; private set; }

        public bool Valid
        {
            get => _valid;
            private set => SetProperty(ref _valid, value);
        }

        public IReadOnlyList<SizeGuideLinks> Links
        {
            get => _links;
            private set => SetProperty(ref _links, value);
        }

        public HowToMeasure MeasureInstructions
        {
            get => _measureInstructions;
            private set => SetProperty(ref _measureInstructions, value);
        }

        public BrandLogo Logo
        {
            get => _logo;
            private set => SetProperty(ref _logo, value);
        }

        public IReadOnlyList<SizeGuideSwitch> Switches
        {
            get => _switches;
            private set => SetProperty(ref _switches, value);
        }

        public IReadOnlyList<SizeGuideTable> SizeGuideTables
        {
            get => _sizeGuideTables;
            private set => SetProperty(ref _sizeGuideTables, value);
        }

        public SizeGuideSwitch CurrentSwitch
        {
            get => _currentSwitch;
            set
            {
                var previous = _currentSwitch;
                if (!SetProperty(ref _currentSwitch, value))
                {
                    return;
                }

                if (previous != null)
                {
                    previous.Selected = false;
                    SizingGuideAnalytics.TrackSizeGuideMetric(_analyticsService, value?.Title);
                }

                if (value != null)
                {
                    value.Selected = true;
                }
            }
        }

        /// <summary>
        /// Takes the guide's contents when it is valid; an invalid or missing guide leaves only Valid
        /// false.
        /// </summary>
        public void InitializeSizingGuide(Models.SizeGuide.SizingGuide sizingGuide, string itemNumber)
        {
            ItemNumber = itemNumber;
            Valid = sizingGuide?.Valid ?? false;
            if (!Valid)
            {
                return;
            }

            Links = sizingGuide.Links?.ToList() ?? new List<SizeGuideLinks>();
            MeasureInstructions = sizingGuide.MeasureInstructions;
            Logo = sizingGuide.Logo;
            Switches = sizingGuide.Switches?.ToList() ?? new List<SizeGuideSwitch>();
            SizeGuideTables = sizingGuide.SizeGuideTables?.ToList() ?? new List<SizeGuideTable>();
            CurrentSwitch = Switches.FirstOrDefault();
        }

        public override Task InitAsync()
        {
            SizingGuideAnalytics.TrackSizeGuideOpen(_analyticsService);
            return base.InitAsync();
        }
    }
}
