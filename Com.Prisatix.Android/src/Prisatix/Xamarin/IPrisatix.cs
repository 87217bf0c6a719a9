using System;
using System.Net.Http;
using Prisatix.Xamarin.Abstraction;

namespace Prisatix.Xamarin
{
    /// <summary>
    /// The monitoring agent as the app calls it.
    /// </summary>
    public interface IPrisatix
    {
        IRootAction EnterAction(string actionName);
        void IdentifyUser(string userId);
        void ReportErrorStacktrace(string errorName, string errorValue, string reason, string stacktrace);
        void ReportCrashWithException(string crashName, Exception crashException);
        HttpMessageHandler GetHttpMessageHandler(HttpMessageHandler innerHandler = null);
    }

    /// <summary>
    /// An action entered on the agent itself (not nested in another action).
    /// </summary>
    public interface IRootAction : IAction
    {
    }
}
