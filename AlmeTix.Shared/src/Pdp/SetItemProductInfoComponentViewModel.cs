using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The title block of one item of a product set: the product info with the item's picture
    /// beside it, sized to the app's product image ratio.
    /// </summary>
    public class SetItemProductInfoComponentViewModel : ProductInfoComponentViewModel
    {
        private const double SetItemImageWidth = 90;

        public SetItemProductInfoComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub,
            IAppValueProvider valueProvider, IClientSession clientSession)
            : base(context, loggingProvider, messengerHub, valueProvider, clientSession)
        {
        }

        public string ImageUrl => ActiveColor?.ImageUrl;

        public double ImageWidth => SetItemImageWidth;

        /// <summary>
        /// The ratio is width / height (e.g. 0.75 for 3:4); 2:3 without one.
        /// </summary>
        public double ImageHeight => SetItemImageWidth / (ValueProvider.ImageAspectRatio > 0 ? ValueProvider.ImageAspectRatio : 2d / 3d);
    }
}
