/*
 * Filter kinds read from JSON through TolerantEnumConverter; Unknown is zero, and the rest count
 * up from 1 in declaration order.
 */
using Newtonsoft.Json;
using AlmeTix.Shared.Helpers;

namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    [JsonConverter(typeof(TolerantEnumConverter))]
    public enum FilterType
    {
        Unknown = 0,
        Feat,
        Filter,
        Price,
        Link,
        Range,
        Category,
        Choice,
        Integer,
        TrueFalse
    }
}
