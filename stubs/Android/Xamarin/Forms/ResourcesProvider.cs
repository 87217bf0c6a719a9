// Stands in for Xamarin.Forms.Platform.Android's ResourcesProvider: the system resources that a
// Forms Application asks the platform for when it is created. The app's pages use none of the
// system text styles, so the dictionary starts empty.
using Xamarin.Forms.Internals;

[assembly: Xamarin.Forms.Dependency(typeof(Xamarin.Forms.Platform.Android.ResourcesProvider))]

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
