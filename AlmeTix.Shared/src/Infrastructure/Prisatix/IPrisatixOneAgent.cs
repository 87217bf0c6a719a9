/*
 * Starts a named screen action, returning IRootAction from Prisatix.Xamarin, and reports an error
 * with its reason and stack trace.
 */
using Prisatix.Xamarin;

namespace AlmeTix.Shared.Infrastructure.Prisatix
{
    public interface IPrisatixOneAgent
    {
        IRootAction EnterAction(string screenName);
        void ReportErrorStacktrace(string errorName, string errorValue, string reason, string stacktrace);
    }
}
