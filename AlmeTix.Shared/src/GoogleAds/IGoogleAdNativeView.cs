/*
 * Defines a view that shows a native ad: LoadAdvert takes the ad unit id and a custom targeting
 * dictionary, and owners follow the outcome through the Rendered, Failed and Clicked events, with
 * RenderedDateTime alongside.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.GoogleAds
{
    public interface IGoogleAdNativeView
    {
        event EventHandler Rendered;
        event EventHandler Failed;
        event EventHandler Clicked;
        GoogleAdPosition Position { get; }
        string DeepLink { get; }
        string AdUnitId { get; }
        DateTime RenderedDateTime { get; }
        void LoadAdvert(string adUnitId, Dictionary<string, string> customTargets);
    }
}
