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
            return new RootAction(actionName);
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
        /// An action and the values reported on it, until it is left.
        /// </summary>
        sealed class RootAction : IRootAction
        {
            readonly string actionName;
            readonly System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>();

            public RootAction(string actionName)
            {
                this.actionName = actionName;
            }

            public void ReportValue(string valueName, string value)
            {
                values[valueName] = value;
            }

            public void LeaveAction()
            {
                values.Clear();
            }
        }
    }
}
