/*
 * Handles a URL against an optional set of supported navigation URL types and returns a
 * NavigationUrlType.
 */
using AlmeTix.Shared.Services.NavigationUrlParser;
using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IWebActionService
    {
        NavigationUrlType HandleUrl(string url, IReadOnlyCollection<NavigationUrlType> supportedUrlTypes = null);
    }
}
