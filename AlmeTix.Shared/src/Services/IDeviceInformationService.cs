/*
 * Declares device platform and idiom lookups, marked obsolete in favour of IEssentials.
 */
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Services
{
    [System.Obsolete("Use IEssentials.")]
    public interface IDeviceInformationService
    {
        PlatformType PlatformType { get; }
        IdiomType IdiomType { get; }
    }
}
