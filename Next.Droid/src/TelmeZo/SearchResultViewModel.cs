/*
 * View model for one search result cell, wrapping a SearchItem and its colour variants. Index 0
 * always means the item itself, and index n means Colours[n-1]. That mapping drives
 * SelectedImageIndex, the swatch URLs, colour names and image URLs. UpdateModels rebinds the cell
 * to a new item and resets the selection to the main item. Prices are formatted through the client
 * session's currency settings.
 */
using System.Collections.Generic;
using System.Linq;
using Catalogue.Entities.SofasBedsChairs;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.ViewModels;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo
{
  public class SearchResultViewModel : BaseViewModel
  {
    public SearchItem Item;
    public SearchViewModel SearchViewModel;

    /// <summary>
    /// Static, so every instance shares these lists, and each new view model replaces them with
    /// empty lists.
    /// </summary>
    public static List<string> StoredFilters = new List<string>();
    public static List<string> PreselectedFilters = new List<string>();
    public bool IsSBC;
    public bool IsBrandedMarkdownItem
    {
      get
      {
        // True only for discounted items while the session country code is "GB", compared without
        // regard to case.
        return Item.IsDiscount && string.Equals(_clientSession.Country.CountryCode, "GB", System.StringComparison.OrdinalIgnoreCase);
      }
    }
    private readonly IClientSession _clientSession;

    public void UpdateModels(SearchItem item, SearchViewModel searchViewModel)
    {
      Item = item;
      SearchViewModel = searchViewModel;
      // Going through the property setter also resets ActiveItem to the new item. This only works
      // because Item is assigned first.
      SelectedImageIndex = 0;
    }

    public SearchResultViewModel(IInternationalService internationalService, IClientSession clientSession)
    {
      _clientSession = clientSession;
      StoredFilters = new List<string>();
      PreselectedFilters = new List<string>();
    }

    public bool SuitResultItem => (Item?.SetItems.Count ?? 0) > 0;

    public string LandscapeImageUrl { get; set; } = null;

    /// <summary>
    /// Counts the main item plus its colour variants, so 3 colours give 4. A null Item or a null
    /// Colours list gives 0.
    /// </summary>
    public int SwatchCount => Item?.Colours?.Count + 1 ?? 0;

    private int selectedImageIndex = 0;

    public int SelectedImageIndex
    {
      get => selectedImageIndex;
      set
      {
        selectedImageIndex = value;

        if (SelectedImageIndex > 0)
        {
          // ElementAtOrDefault returns null for an index past the variants, so ActiveItem can be
          // null here.
          ActiveItem = Item.Colours.ElementAtOrDefault(SelectedImageIndex - 1);
        }
        else
        {
          ActiveItem = Item;
        }
      }
    }

    public SearchItem ActiveItem { get; set; }
    public string ColourFormatting(string Colour, string Title, string ColourFixedInTitle)
    {
      // Replaces every occurrence of the fixed colour text in the title with the chosen colour.
      if (!string.IsNullOrEmpty(ColourFixedInTitle))
        return Title.Replace(ColourFixedInTitle, Colour);
      return Title;
    }

    public bool RatingViewHidden => Item.Ratings == null || Item.Ratings.AverageOverallRating?.Length == 0;

    public string PlaceHolderImageURL
    {
      get
      {
        if (Item?.SearchImage != null)
        {
          // The IsSBC flag picks the base URL, and the item's image path is appended to it.
          return SearchViewModel?.GetSearchImageBaseUrl(IsSBC) + Item.SearchImage;
        }
        else
        {
          return string.Empty;
        }
      }
    }

    public bool PetiteImageHidden => Item.PetiteItemNumber == null;
    public bool TallImageHidden => Item.TallItemNumber == null;
    public bool NewInnImageHidden => Item.NewIn == null;

    public decimal RatingValue
    {
      get
      {
        var value = default(decimal);

        // Stays 0 when there is no rating or the text does not parse, because TryParse leaves 0 on
        // failure. For example, "4.5" gives 4.5.
        if (Item?.Ratings?.AverageOverallRating?.Length > 0)
        {
          decimal.TryParse(Item.Ratings?.AverageOverallRating, out value);
        }

        return value;
      }
    }

    public string SearchItemPrice
    {
      get
      {
        // A range such as "10 - 20" on a non-discounted item gets the symbol on both ends. Replace
        // turns it into "10 - £20", and the prefix makes "£10 - £20". Right-aligned currencies go
        // to the formatter instead.
        if (Item.Price.Contains('-') && !Item.IsDiscount)
        {
          if (_clientSession.Country.SelectedLanguage.CurrencyAlignRight)
            return _clientSession.ContentConfig.Currency.FormattedPrice(Item.Price, false);
          var p = Item.Price.Replace("- ", "- " + _clientSession.ContentConfig.Currency.Symbol);
          return _clientSession.ContentConfig.Currency.Symbol + p;
        }
        else if (Item.IsDiscount)
        {
          return _clientSession.ContentConfig.Currency.FormattedPrice(Item.Price, false);
        }
        else if (!string.IsNullOrWhiteSpace(Item.MinPrice) && Item.Price != Item.MinPrice)
        {
          return _clientSession.ContentConfig.Currency.FormattedPrice(Item.Price, Item.MinPrice, Item.Price, false);
        }
        else
          return _clientSession.ContentConfig.Currency.FormattedPrice(Item.Price, false);
      }
    }

    /// <summary>
    /// True only when Colours has at least one entry.
    /// </summary>
    public bool SwatchUnderlineViewHidden => (Item.Colours?.Count + 1 ?? 0) > 1;

    public string FormatPrice(string original)
    {
      if (string.IsNullOrEmpty(original))
        return string.Empty;
      return _clientSession.ContentConfig.Currency.Symbol + original;
    }

    public string FormattedPriceRange(string original)
    {
      // Strings with no dash return null. Otherwise spaces are removed and the first and last
      // pieces are kept, so "10 - 20" becomes "£10-20".
      if (!original.Contains('-'))
        return null;
      var splitRange = original.Replace(" ", "").Split(new string[] { "-" }, System.StringSplitOptions.None);
      return _clientSession.ContentConfig.Currency.Symbol + splitRange.First() + "-" + splitRange.Last();
    }

    public string SwatchUrlForColorAtIndex(int index)
    {
      // Index 0 uses the main swatch. Any index past Colours.Count throws.
      return SearchViewModel.GetSwatchImageBaseUrl() + (index < 1 ? Item.SwatchImage : Item.Colours[index - 1].SwatchImage);
    }

    public string GetColourNameForCurrentItemSetItemAtIndex(int index)
    {
      // An index beyond Colours.Count falls back to the main colour, as does index 0. For example,
      // with two colours, index 2 gives Colours[1] and index 3 gives the main colour.
      if (Item != null)
        return Item?.Colours?.Count < index ? Item?.Colour ?? string.Empty : index >= 1 ? Item?.Colours?.ElementAt(index - 1)?.Colour ?? string.Empty : Item?.Colour ?? string.Empty;

      return string.Empty;
    }

    public List<string> SwatchUrlList()
    {
      var result = new List<string>();
      // Returns one URL per swatch index. A null Colours list yields an empty list, with no main
      // swatch either.
      for (int i = 0, count = Item.Colours?.Count + 1 ?? 0; i < count; i++)
      {
        result.Add(SwatchUrlForColorAtIndex(i));
      }
      return result;
    }

    public string ImageUrlForItemAtIndex(int index)
    {
      // For index 0, ElementAtOrDefault(-1) returns null, so the main item is used. Out-of-range
      // indexes also fall back to it.
      var item = Item?.Colours?.ElementAtOrDefault(index - 1) ?? Item;

      if (item?.SearchImage != null)
      {
        // Always passes false for the base URL choice, unlike PlaceHolderImageURL, which passes
        // IsSBC.
        return SearchViewModel?.GetSearchImageBaseUrl(false) + item?.SearchImage;
      }
      else
      {
        return string.Empty;
      }
    }

    public void FavouriteTapped()
    {
      // Acts on the selected colour variant, not necessarily the main item.
      SearchViewModel.FavouriteTapped(ActiveItem);
    }
  }
}
