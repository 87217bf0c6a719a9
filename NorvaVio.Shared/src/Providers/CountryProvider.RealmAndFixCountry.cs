/*
 * Gives this country provider an empty realm and routes the interface's FixCountry call to the
 * class's own FixCountry, returning its result.
 */
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace NorvaVio.Shared.Providers
{
    public partial class CountryProvider : BaseCountryProvider, ICountryProvider
    {
        public override string Realm => string.Empty;

        Country ICountryProvider.FixCountry(Country country)
        {
            return FixCountry(country);
        }
    }
}
