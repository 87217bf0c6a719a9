/*
 * Stores and reads credentials, PIN and sign-in flags, the preferred country, a GUID, the BrariTra
 * account details response and arbitrary string key-value pairs. The country and GUID members are
 * asynchronous; the rest are synchronous, most returning bool.
 */
using System;
using System.Threading.Tasks;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Models.BrariTra;

namespace AlmeTix.Shared.Infrastructure
{
    public interface IKeychainService
    {
        bool SaveToKeychain(string username, string password);
        /// <summary>
        /// This overload adds a PIN id ahead of the username and password.
        /// </summary>
        bool SaveToKeychain(string pinId, string username, string password);
        /// <summary>
        /// isBrariTra defaults to false, here and in HardSignOut, so BrariTra callers must pass
        /// true explicitly.
        /// </summary>
        bool ClearKeychain(bool isBrariTra = false);
        /// <summary>
        /// Credentials come back as a two-string tuple; the overload with a generic identifier
        /// looks up a named entry.
        /// </summary>
        Tuple<string, string> GetUsernamePasswordFromKeychain();
        Tuple<string, string> GetUsernamePasswordFromKeychain(string genericIdentifier);
        bool ResetPin(string newPIN);
        bool PinEnabled { get; set; }
        bool CardEnabled { get; set; }
        bool BrariTraTooltipShown { get; set; }
        bool BrariTraUserSignedIn { get; set; }
        bool KeepMeLoggedInEnabled { get; set; }
        Task HardSignOut(bool isBrariTra = false);
        Task<bool> SaveUserPreferredCountry(Country country);
        Task<Country> GetUserPreferredCountry();
        Task<bool> SaveGUID(string guid);
        Task<string> GetGUID();
        bool SaveBrariTraAccountDetailsResponse(BrariTraAccountDetailsResponse brariTraAccountDetailsResponse);
        BrariTraAccountDetailsResponse GetBrariTraAccountDetailsResponse();
        bool SaveGeneric(string key, string value);
        string LoadGeneric(string key);
    }
}
