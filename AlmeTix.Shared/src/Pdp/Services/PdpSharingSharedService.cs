using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;

namespace AlmeTix.Shared.Pdp.Services
{
    /// <summary>
    /// Shares the product's web page through the device's share sheet.
    /// </summary>
    public class PdpSharingSharedService : ObservableObject, ISharingSharedService
    {
        private readonly IPdpContext _context;
        private readonly IEssentials _essentials;

        public PdpSharingSharedService(IPdpContext context, IEssentials essentials)
        {
            _context = context;
            _essentials = essentials;
            ShareCommand = new AsyncRelayCommand(() => _essentials.ShareRequestAsync(new ShareTextRequest
            {
                Title = _context.Title,
                Uri = UrlHelper.WebUrlRoot + "/" + _context.LeadStyle?.PageReference?.TrimStart('/')
            }));
        }

        public IAsyncRelayCommand ShareCommand { get; }
    }
}
