/*
 * Reports through a bool whether a given string is accepted as an email address.
 */
namespace AlmeTix.Shared.Providers
{
    public interface IEmailValidationProvider
    {
        bool ValidateEmailAddress(string email);
    }
}
