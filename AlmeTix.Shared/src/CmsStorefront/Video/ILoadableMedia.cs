/*
 * Describes media that loads on demand. It reports loading and loaded flags, an aspect ratio and a
 * size, and its Load method takes a callback to run on completion.
 */
using System;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.Video
{
    public interface ILoadableMedia
    {
        bool Loading { get; }
        bool Loaded { get; }
        AspectRatio AspectRatio { get; }
        Size MediaSize { get; }

        void Load(Action complete);
    }
}
