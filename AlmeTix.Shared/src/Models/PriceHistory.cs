using System;
using System.Globalization;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One price a product had, from the date given.
    /// </summary>
    public class PriceHistory
    {
        public string Date { get; set; }
        public string Price { get; set; }

        /// <summary>
        /// Date read as a date; DateTime.MinValue when it does not parse.
        /// </summary>
        public DateTime DateTime => DateTime.TryParse(Date, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;

        /// <summary>
        /// Price in the shop's currency, through the registered IPriceFormatter.
        /// </summary>
        public string CurrencyFormattedPrice() => Ioc.Default.GetRequiredService<IPriceFormatter>().FormatPrice(Price);
    }
}
