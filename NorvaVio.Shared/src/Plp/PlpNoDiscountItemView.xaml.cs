/*
 * Reports the item color the main carousel currently shows.
 */
using AlmeTix.Shared.Plp;

// ReSharper disable once CheckNamespace

namespace NorvaVio.Shared.Plp;

public partial class PlpNoDiscountItemView
{
    public PlpNoDiscountItemView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns the passed color when the provider value or its result is null.
    /// </summary>
    public override PlpItemColor GetActivePlpItemColor(PlpItemColor plpItemColor) =>
        ImageViewDataProvider.Value?.GetActivePlpItemColor(MainCarouselView) ?? plpItemColor;
}
