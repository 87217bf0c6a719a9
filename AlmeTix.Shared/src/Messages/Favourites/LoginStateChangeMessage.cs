/*
 * Announces a change of login state and carries the current application cookies, which can be
 * replaced after construction.
 */
using TinyMessenger;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages.Favourites;

public class LoginStateChangeMessage : ITinyMessage
{
    public LoginStateChangeMessage(IApplicationCookies applicationCookies)
    {
        ApplicationCookies = applicationCookies;
    }

    public object Sender { get; }
    public IApplicationCookies ApplicationCookies { get; set; }
}
