using System.Text.RegularExpressions;
using AlmeTix.Shared.Providers;

namespace TelmeZo.Providers
{
    /// <summary>
    /// An address is one name, "@", and a domain with at least one dot, without spaces.
    /// </summary>
    public class EmailValidationProvider : IEmailValidationProvider
    {
        private static readonly Regex EmailAddress = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public bool ValidateEmailAddress(string email) => !string.IsNullOrWhiteSpace(email) && EmailAddress.IsMatch(email.Trim());
    }
}
