using TelmeZo.Enumerations.Braritra;

namespace TelmeZo.Models.Braritra
{
    /// <summary>
    /// The outcome of the credit account identity check, read from the check page's return
    /// address; NewUserJourney marks a customer who has just opened the account.
    /// </summary>
    public class ExperianCheckResponse
    {
        public AuthenticationOutcome AuthOutcome { get; set; }
        public AuthenticationResult AuthResult { get; set; }
        public bool NewUserJourney { get; set; }
    }
}
