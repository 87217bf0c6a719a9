using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using TinyMessenger;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// "Share": shares the product through the page's sharing service.
    /// </summary>
    public class ShareLinkComponentViewModel : BaseLinkComponentViewModel
    {
        public ShareLinkComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITranslationProvider translationProvider)
            : base(context, loggingProvider)
        {
            Title = translationProvider.Translate("Share");
        }

        public override string Title { get; }

        public override ICommand Command => Shared.Sharing.ShareCommand;
    }

    /// <summary>
    /// "Reviews": opens the product's reviews; shown only when it has ratings to show.
    /// </summary>
    public class ReviewsLinkComponentViewModel : BaseLinkComponentViewModel
    {
        public ReviewsLinkComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITranslationProvider translationProvider)
            : base(context, loggingProvider)
        {
            Title = translationProvider.Translate("Reviews");
            Shared.Ratings.PropertyChanged += (s, e) => OnPropertyChanged(nameof(IsVisible));
        }

        public override string Title { get; }

        public override bool IsVisible => Shared.Ratings.ShouldShowRatings;

        public override ICommand Command => Shared.Ratings.ShowReviewsCommand;
    }

    /// <summary>
    /// "Description": opens the description of the style, fit and colour shown.
    /// </summary>
    public class DescriptionLinkComponentViewModel : BaseLinkComponentViewModel
    {
        public DescriptionLinkComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITranslationProvider translationProvider,
            ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            Title = translationProvider.Translate("Description");
            Command = new RelayCommand(() => messengerHub.PublishAsync(new ProductDescriptionMessage(Context.LeadStyle, Context.ActiveSubStyle, Context.ActiveColor)));
        }

        public override string Title { get; }

        public override ICommand Command { get; }
    }
}
