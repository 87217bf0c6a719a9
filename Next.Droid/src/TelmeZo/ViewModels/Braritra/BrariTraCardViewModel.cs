/*
 * Gives the card screen the account details held by the injected client session, plus fixed titles
 * and messages for the unavailable-card and insufficient-credit states.
 */
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Providers;

namespace TelmeZo.ViewModels.Braritra
{
    public class BrariTraCardViewModel : BaseViewModel
    {
        public const string InsufficientHoldNavTitle = "Card Unavailable";
        public const string InsufficientHoldStateCardTitle = "Card Unavailable";
        public const string InsufficientHoldStateCardMessage = "Sorry we can’t show your card right now. Please call our Customer Services team on 01632 960 000* for more information.\n\n*For call charges contact your service provider.";
        public const string InsufficientCreditNavTitle = "Insufficient Credit";
        public const string InsufficientCreditStateCardTitle = "Insufficient Credit Available";
        public const string InsufficientCreditStateCardMessage = "You have insufficient credit available on your account. Please make a payment towards your braritra balance.";

        private readonly IClientSession _clientSession;

        public BrariTraCardViewModel(IClientSession clientSession)
        {
            _clientSession = clientSession;
        }

        /// <summary>
        /// Expression-bodied, so it reads the session on every access and reflects whatever the
        /// session holds at that moment.
        /// </summary>
        public BrariTraAccountDetailsResponse BrariTraDetails => _clientSession.BrariTraAccountDetails;
    }
}
