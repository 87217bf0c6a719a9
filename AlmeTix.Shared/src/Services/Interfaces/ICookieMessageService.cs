/*
 * Declares async checks on whether to show the cookie message, and recording of its dismissal.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface ICookieMessageService
    {
        Task DidDismissCookieMessageAsync();

        Task<bool> ShouldDisplayCookieMessageAsync();
    }
}
