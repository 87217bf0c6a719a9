/*
 * Represents one ad request started by Execute; both result callbacks are settable and each
 * receives an IGoogleAd.
 */
using System;

namespace AlmeTix.Shared.GoogleAds
{
    public interface IGoogleAdRequest
    {
        Action<IGoogleAd> RequestFailed { get; set; }
        Action<IGoogleAd> RequestSucceeded { get; set; }
        void Execute();
    }
}
