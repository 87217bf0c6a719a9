using AlmeTix.Shared.Core;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.SizingGuide
{
    /// <summary>
    /// Check Valid before reading the collections below, because they only hold data once loading
    /// has finished.
    /// </summary>
    public interface ISizingGuideViewModel : IBaseViewModel, IHasTitle
    {
        /// <summary>
        /// A boolean to state if the size guide has valid data (will be true) or if the data has not been loaded yet (will be false).
        /// `True` if the size guide is valid; otherwise, `false`.
        /// </summary>
        bool Valid { get; }

        /// <summary>
        /// A collection of Scene7 size guide links returned from the API.
        /// </summary>
        System.Collections.Generic.IReadOnlyList<SizeGuideLinks> Links { get; }

        /// <summary>
        /// 'How to measure' instructions returned from the API.
        /// </summary>
        HowToMeasure MeasureInstructions { get; }

        /// <summary>
        /// Image asset name for the brand logo.
        /// </summary>
        BrandLogo Logo { get; }

        /// <summary>
        /// Available types of fit to choose from.
        /// </summary>
        System.Collections.Generic.IReadOnlyList<SizeGuideSwitch> Switches { get; }

        /// <summary>
        /// A collection of Site guide tables returned from the API.
        /// </summary>
        System.Collections.Generic.IReadOnlyList<SizeGuideTable> SizeGuideTables { get; }

        /// <summary>
        /// Currently selected type of fit to display.
        /// </summary>
        SizeGuideSwitch CurrentSwitch { get; set; }
    }
}
