namespace NorvaVio.Shared.Services
{
  using System.Diagnostics.CodeAnalysis;

  using AlmeTix.Shared.Enumerations;
  using AlmeTix.Shared.Models;
  using AlmeTix.Shared.Models.ShoppingList;
  using AlmeTix.Shared.Pdp;
  using AlmeTix.Shared.Providers;
  using AlmeTix.Shared.Providers.Interfaces;
  using AlmeTix.Shared.Services.Interfaces;
  using AlmeTix.Shared.Services.Order;

  /// <summary>
  /// Implements <see cref="IProductTitleService"/>
  /// </summary>
  public class ProductTitleService : IProductTitleService
  {
    private readonly IFeatureService _featureService;
    private readonly IAppValueProvider _valueProvider;
    private readonly IStringFormatProvider _stringFormatProvider;

    [ExcludeFromCodeCoverage]
    public ProductTitleService(IFeatureService featureService, IAppValueProvider valueProvider, IStringFormatProvider stringFormatProvider)
    {
      _featureService = featureService;
      _valueProvider = valueProvider;
      _stringFormatProvider = stringFormatProvider;
    }

    /// <summary>
    /// This service never asks callers to show a separate brand label.
    /// </summary>
    public bool IsBrandLabelRequired => false;

    /// <summary>
    /// Gets the first line of title for PDP header.
    /// Line-1 displays the same text as <see cref="GetTitle(IPdpContext)"/>.
    /// </summary>
    /// <param name="pdpContext">Context containing the current styles item details.</param>
    /// <returns>The first line of title for PDP header.</returns>
    public string GetPdpTitleLine1(IPdpContext pdpContext)
    {
      return this.GetTitle(pdpContext);
    }

    /// <summary>
    /// Gets an empty string.
    /// Line-2 always displays an empty string.
    /// </summary>
    /// <param name="pdpContext">Context containing the current styles item details.</param>
    /// <returns>An empty string</returns>
    public string GetPdpTitleLine2(IPdpContext pdpContext)
    {
      return string.Empty;
    }

    /// <summary>
    /// Gets the text to display on styles title for PLP and others.
    /// When the PdpDetailedSearchDescription feature is on and the active color's search description is not null or empty, the title displays that search description.
    /// Else, the title displays <see cref="IPdpContext.ItemName"/>.
    /// </summary>
    /// <param name="pdpContext">Context containing the current styles item details.</param>
    /// <returns>Product style title.</returns>
    public string GetTitle(IPdpContext pdpContext)
    {
      // The feature check comes first, so with the feature off the search description is ignored
      // even when it is set.
      if (_featureService.IsFeatureActive("PdpDetailedSearchDescription", null))
      {
        // Null-conditional access lets a missing active color fall back to ItemName instead of
        // throwing.
        if (!string.IsNullOrEmpty(pdpContext.ActiveColor?.SearchDescription))
        {
          return pdpContext.ActiveColor?.SearchDescription;
        }

        // ItemName is returned as it stands, so the result can be null if the context has no name.
        return pdpContext.ItemName;
      }
      else
      {
        return pdpContext.ItemName;
      }
    }

    /// <summary>
    /// Gets the description of the saved style as product name.
    /// </summary>
    /// <param name="favouriteItem">The saved style to retrieve the name.</param>
    /// <returns>The name of the saved style.</returns>
    public string GetFavouriteItemTitle(ShoppingListItem favouriteItem)
    {
      // A null item or null description both give an empty string, never null.
      return favouriteItem?.ItemDescription ?? string.Empty;
    }

    /// <summary>
    /// Gets the description of the item added to shopping bag as product name.
    /// </summary>
    /// <param name="mobileShoppingBagItem">The item added to shopping bag.</param>
    /// <returns>The name for the item added to shopping bag.</returns>
    public string GetBagItemTitle(MobileShoppingBagItem mobileShoppingBagItem)
    {
      // AlternativeDescription wins only when non-empty; an empty string falls through to
      // Description.
      if (!string.IsNullOrEmpty(mobileShoppingBagItem?.AlternativeDescription))
      {
        return mobileShoppingBagItem.AlternativeDescription;
      }

      // A null bag item gives an empty string, not an exception.
      return mobileShoppingBagItem?.Description ?? string.Empty;
    }

    /// <summary>
    /// Gets the description of the saved style as product name.
    /// </summary>
    /// <param name="appSavedItem">The saved style to retrieve the name.</param>
    /// <returns>The name of the saved style.</returns>
    public string GetAppSavedItemTitle(AppSavedItem appSavedItem)
    {
      return appSavedItem?.ItemDescription ?? string.Empty;
    }

    /// <summary>
    /// Gets the text data for title link in the pdp page.
    /// When the PdpTitleLink feature is on, PDP header displays substyle Range or Brand based on <see cref="PdpTitleLinkType"/>.
    /// Default <see cref="string.Empty"/>
    /// </summary>
    /// <param name="pdpContext">Context containing the current styles item details.</param>
    /// <returns>Title link text</returns>
    public string GetTitleLinkText(IPdpContext pdpContext)
    {
      if (_featureService.IsFeatureActive("PdpTitleLink", null))
      {
        // Only Brand and Range produce text; any other link type gives an empty string.
        switch (_valueProvider.PdpTitleLinkType)
        {
          case PdpTitleLinkType.Brand:
            // LeadStyle brand is used as it stands; only the active color brand is title-cased. If
            // ToTitleCase returns null, the result falls back to an empty string.
            return pdpContext.LeadStyle?.Brand ?? _stringFormatProvider.ToTitleCase(pdpContext.ActiveColor?.Brand) ?? string.Empty;
          case PdpTitleLinkType.Range:
            // The null-conditional on pdpContext allows a null context here, unlike the Brand
            // case.
            return pdpContext?.ActiveSubStyle?.Range ?? string.Empty;
          default:
            return string.Empty;
        }
      }
      else
      {
        return string.Empty;
      }
    }
  }
}
