using System;
using System.Net.Http;
using AgentBinding = global::Prisatix.Xamarin.Binding.Android.PrisatixAgent;

namespace Prisatix.Xamarin
{
    /// <summary>
    /// The agent's one instance. Each call goes to the bound Java agent
    /// (com/prisatix/android/agent/Prisatix).
    /// </summary>
    public sealed class Agent : IPrisatix
    {
        public static Agent Instance { get; } = new Agent();

        Agent()
        {
        }

        public IRootAction EnterAction(string actionName)
        {
            return new RootAction(AgentBinding.EnterAction(actionName));
        }

        public void IdentifyUser(string userId)
        {
            AgentBinding.IdentifyUser(userId);
        }

        public void ReportErrorStacktrace(string errorName, string errorValue, string reason, string stacktrace)
        {
            AgentBinding.ReportError(errorName, errorValue, reason, stacktrace);
        }

        public void ReportCrashWithException(string crashName, Exception crashException)
        {
            AgentBinding.ReportCrash(crashName, crashException.Message, crashException.ToString());
        }

        /// <summary>
        /// The handler requests go through: innerHandler when given, else a plain HttpClientHandler.
        /// </summary>
        public HttpMessageHandler GetHttpMessageHandler(HttpMessageHandler innerHandler = null)
        {
            return innerHandler ?? new HttpClientHandler();
        }

        /// <summary>
        /// An action the Java agent entered; without the agent there is no Java action and the
        /// calls have nothing to reach.
        /// </summary>
        sealed class RootAction : IRootAction
        {
            readonly global::Prisatix.Xamarin.Binding.Android.IDTXAction action;

            public RootAction(global::Prisatix.Xamarin.Binding.Android.IDTXAction action)
            {
                this.action = action;
            }

            public void ReportValue(string valueName, string value)
            {
                action?.ReportValue(valueName, value);
            }

            public void LeaveAction()
            {
                action?.LeaveAction();
            }
        }
    }
}
