using System.Windows.Input;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// Backs the contingency page: the provider's current state and the texts the content view of
    /// that state binds.
    /// </summary>
    public class ContingencyViewModel : BaseViewModel
    {
        private readonly IContingencyModeProvider _contingencyModeProvider;
        private readonly IStringProvider _stringProvider;

        public ContingencyViewModel(IContingencyModeProvider contingencyModeProvider, IStringProvider stringProvider, IEssentials essentials)
        {
            _contingencyModeProvider = contingencyModeProvider;
            _stringProvider = stringProvider;
            // Redirection's button takes the user to the app's update page.
            OpenAppStoreCommand = new Command(() => essentials.TryOpenAsync(_stringProvider.GetContingencyUpdateUrl()).FireAndForget());
        }

        public ContingencyState State => _contingencyModeProvider.State;

        public string Title => State switch
        {
            ContingencyState.NoInternet => _stringProvider.GetNoInternetContingencyTitle(),
            ContingencyState.Redirection => _stringProvider.GetUpdateRequiredContingencyTitle(),
            _ => _stringProvider.GetFullOutageContingencyTitle()
        };

        public string Paragraph1 => State switch
        {
            ContingencyState.NoInternet => _stringProvider.GetNoInternetContingencyPara1(),
            ContingencyState.Redirection => _stringProvider.GetUpdateRequiredContingencyPara1(),
            _ => _stringProvider.GetFullOutageContingencyPara1()
        };

        public string Paragraph2 => State switch
        {
            ContingencyState.NoInternet => _stringProvider.GetNoInternetContingencyPara2(),
            ContingencyState.Redirection => string.Empty,
            _ => _stringProvider.GetFullOutageContingencyPara2()
        };

        public string FooterText => State == ContingencyState.NoInternet
            ? _stringProvider.GetNoInternetContingencyFooter()
            : _stringProvider.GetFullOutageContingencyFooter();

        public string ButtonText => _stringProvider.GetUpdateRequiredContingencyDownloadButtonText();

        public ICommand OpenAppStoreCommand { get; }
    }
}
