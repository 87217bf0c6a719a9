/*
 * Turns item options into SizeOption objects, building each label, stock status and availability
 * flag from the item's stock status. GetSizes produces sizes lazily, so each enumeration builds
 * new SizeOption instances with IsSelected false.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.SizeSelector;

public static class SizeOptionHelper
{
    /// <summary>
    /// Resolved once, when the class is first used, so the Ioc.Default container must already
    /// provide IFeatureService by then.
    /// </summary>
    private static readonly IFeatureService FeatureService = Ioc.Default.GetRequiredService<IFeatureService>();
        
    public static IEnumerable<SizeOption> GetSizes(IEnumerable<ItemInfoOption> itemInfoOptions, bool showPrices, bool allowStockCheck, bool allowFindSimilar, ICommand findSimilarCommand, bool isCollectInStoreActive = false, string soldOutTranslatedText = "")
    {
        foreach (var item in itemInfoOptions)
        {
            var text = showPrices ? $"{item.Name} - {item.FormattedPrice}" : item.Name;
            var status = GetStockStatus(item, isCollectInStoreActive, soldOutTranslatedText);
            // An item with no Stock counts as available online and cannot use find-similar.
            var isAvailableOnline = item.Stock?.Status != "SoldOut";
            var canFindSimilar = item.Stock?.Status == "SoldOut" && allowFindSimilar;

            yield return new SizeOption(text, item.OptionNumber, status, isAvailableOnline, allowStockCheck, canFindSimilar, findSimilarCommand);
        }
    }

    private static string GetStockStatus(ItemInfoOption item, bool isCollectInStoreActive, string soldOutTranslatedText)
    {
        return item.Stock?.Status switch
        {
            "SoldOut" when isCollectInStoreActive => soldOutTranslatedText,
            "InStock" when !FeatureService.IsFeatureActive("enrichedstocktext") => string.Empty,
            _ => item.Stock?.Text?.Trim('-', ' ') ?? string.Empty,
        };
    }
}
