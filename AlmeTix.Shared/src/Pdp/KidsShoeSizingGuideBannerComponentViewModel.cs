using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The "Kids Shoe Fitting Guide" banner: shown while the product has a size guide, and a tap
    /// opens that guide.
    /// </summary>
    public class KidsShoeSizingGuideBannerComponentViewModel : BasePdpComponentViewModel
    {
        public KidsShoeSizingGuideBannerComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            ShowSizingGuideCommand = new RelayCommand(() => messengerHub.Publish(new SizingGuideSelectedMessage(Context.ItemNumber)));
        }

        public override bool IsVisible => Context?.HasSizeGuide ?? false;

        public ICommand ShowSizingGuideCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.HasSizeGuide))
            {
                OnPropertyChanged(nameof(IsVisible));
            }
        }
    }
}
