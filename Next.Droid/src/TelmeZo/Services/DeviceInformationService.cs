using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;

namespace TelmeZo.Services
{
    /// <summary>
    /// The device's platform and idiom as IEssentials reports them.
    /// </summary>
    public class DeviceInformationService : IDeviceInformationService
    {
        private readonly IEssentials _essentials;

        public DeviceInformationService(IEssentials essentials)
        {
            _essentials = essentials;
        }

        public PlatformType PlatformType => _essentials.GetPlatform() == DevicePlatform.iOS ? PlatformType.iOS : PlatformType.Android;

        public IdiomType IdiomType
        {
            get
            {
                var idiom = _essentials.GetIdiom();
                if (idiom == DeviceIdiom.Phone) return IdiomType.Phone;
                if (idiom == DeviceIdiom.Tablet) return IdiomType.Tablet;
                return IdiomType.Unknown;
            }
        }
    }
}
