/*
 * GetAppCenterConfig returns a list of types and passes the App Center secret back through its out
 * parameter. The interface also exposes a Google Analytics client id.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Providers
{
    public interface ISharedConfigurationProvider
    {
        IList<Type> GetAppCenterConfig(out string appSecret);

        string GoogleAnalyticsClientId { get; }
    }
}
