/*
 * Sends app telemetry to the Prisatix agent. Events become actions that are entered, given named
 * values and then left, and errors go to its error-with-stack-trace report. Every TrackError
 * overload funnels into the string-based one, which serializes property maps to JSON and falls
 * back to the current stack trace when none is given. Timed actions stay open in a concurrent map
 * keyed by identifier, so StartTimerAction and StopTimerAction must be paired by the same string.
 * The legacy event path reads session and device details and reports nothing while no session is
 * active.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Prisatix.Xamarin;
using Newtonsoft.Json;

namespace TelmeZo.Infrastructure
{
    public class LoggingProvider : ILoggingProvider
    {
        private readonly IClientSession _clientSession;
        private readonly Prisatix.Xamarin.IPrisatix _prisatix;
        /// <summary>
        /// Maps a caller-chosen identifier to its open Prisatix action so a later StopTimerAction
        /// can close it.
        /// </summary>
        private readonly ConcurrentDictionary<string, IRootAction> _timerDictionary = new ConcurrentDictionary<string, IRootAction>();

        public LoggingProvider(IClientSession clientSession, Prisatix.Xamarin.IPrisatix prisatixOneAgent)
        {
            _clientSession = clientSession;
            _prisatix = prisatixOneAgent;
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task, so awaiting it adds no delay.
        /// </summary>
        [Obsolete("Use non-Obsolete methods on ILoggingProvider")]
        public Task TrackEventAsync(string screenName = null, string errorMessage = null, string itemNumber = null,
            [CallerMemberName] string methodName = "")
        {
            TrackEventLocal(screenName, errorMessage, itemNumber, methodName);
            return Task.CompletedTask;
        }

        [Obsolete("Use non-Obsolete methods on ILoggingProvider")]
        public void TrackEvent(string screenName = null, string errorMessage = null, string itemNumber = null,
            [CallerMemberName] string methodName = "", string key = "", string value = "")
        {
            TrackEventLocal(screenName, errorMessage, itemNumber, methodName, key, value);
        }

        [Obsolete("Use non-Obsolete methods on ILoggingProvider")]
        public void TrackAppStart()
        {
        }

        /// <summary>
        /// Builds one action per call, named after the screen, with the fixed set of session and
        /// device values plus one caller-supplied pair. Absent values are reported as empty
        /// strings, so each key appears on every reported action.
        /// </summary>
        private void TrackEventLocal(string screenName, string errorMessage, string itemNumber,
            string methodName, string customKey = "", string customValue = "")
        {
            // Without a current session nothing is entered or reported, and the call returns
            // silently.
            if (_clientSession.CurrentSession != null)
            {
                var action = _prisatix.EnterAction(screenName);
                action.ReportValue("Screen Name : ", screenName ?? string.Empty);
                action.ReportValue("Country Code : ", _clientSession.Country?.CountryCode ?? string.Empty);
                action.ReportValue("Selected Language Code: ", _clientSession.Country?.SelectedLanguage?.LanguageCode ?? string.Empty);
                action.ReportValue("Country Name : ", _clientSession.Country?.Name ?? string.Empty);
                action.ReportValue("RPID : ", _clientSession.AppCookies?.RPId ?? string.Empty);
                action.ReportValue("Client Session : ", _clientSession.CurrentSession?.SessionId ?? string.Empty);
                action.ReportValue("Visitor ID : ", _clientSession.CurrentSession?.VisitorId ?? string.Empty);
                action.ReportValue("Item Number : ", itemNumber ?? string.Empty);
                action.ReportValue("Error Message : ", errorMessage ?? string.Empty);
                action.ReportValue(customKey, customValue ?? string.Empty);
                action.ReportValue("Device OS Name : ", DeviceDetail.Current?.Device?.DeviceOSName ?? string.Empty);
                action.ReportValue("Device Model : ", DeviceDetail.Current?.Device?.DeviceModel ?? string.Empty);
                action.ReportValue("Api Consumer Version : ", DeviceDetail.Current?.Client?.ApiConsumerVersion ?? string.Empty);
                action.ReportValue("Device OS Version : ", DeviceDetail.Current?.Device?.DeviceOSVersion ?? string.Empty);
                // The dpi values pass through int?, so a missing device or screen gives 0,
                // reported as "0".
                action.ReportValue("xdpi : ", ((int?)DeviceDetail.Current?.Device?.Screen?.Xdpi).GetValueOrDefault().ToString());
                action.ReportValue("ydpi: ", ((int?)DeviceDetail.Current?.Device?.Screen?.Ydpi).GetValueOrDefault().ToString());
                action.ReportValue("screenWidth : ", DeviceDetail.Current?.Device?.Screen?.Width ?? string.Empty);
                action.ReportValue("screenHeight : ", DeviceDetail.Current?.Device?.Screen?.Height ?? string.Empty);
                action.LeaveAction();
            }
        }

        /// <summary>
        /// Track exception into Prisatix
        /// </summary>
        /// <param name="name">Tracking entity name</param>
        /// <param name="value">Exception value</param>
        /// <param name="stackTrace">Exception stackTrace</param>
        public void TrackError(string name, string value,
          string stackTrace = null, [CallerMemberName] string reason = "")
        {
            // Every TrackError chain ends here. A null stack trace is replaced by
            // Environment.StackTrace, so the report shows the stack at the point of logging rather
            // than nothing.
            _prisatix.ReportErrorStacktrace(name, value, reason, stackTrace ?? Environment.StackTrace);
        }

        /// <summary>
        /// Track exception into Prisatix
        /// </summary>
        /// <param name="name">Tracking entity name</param>
        /// <param name="properties">Exception properties</param>
        /// <param name="exception">Exception</param>
        public void TrackError(string name, IReadOnlyDictionary<string, string> properties,
            Exception exception, [CallerMemberName] string reason = "")
        {
            // Properties become a JSON object string, e.g. {"id":"7"} for one pair, or an empty
            // string when the map is null. The result then goes through the exception overload
            // with the original reason kept.
            TrackError(name, SerializeDictionary(properties), exception, reason);
        }

        /// <summary>
        /// Track exception into Prisatix
        /// </summary>
        /// <param name="name">Tracking entity name</param>
        /// <param name="value">Exception value</param>
        /// <param name="exception">Exception</param>
        public void TrackError(string name, string value, Exception exception, [CallerMemberName] string reason = "")
        {
            // An exception that was never thrown has a null StackTrace, which the next overload
            // replaces with the current stack.
            TrackError(name, value, exception.StackTrace, reason);
        }

        /// <summary>
        /// Track exception into Prisatix
        /// </summary>
        /// <param name="name">Tracking entity name</param>
        /// <param name="properties">Exception properties</param>
        /// <param name="stackTrace">Exception StackTrace</param>
        public void TrackError(string name,
            IReadOnlyDictionary<string, string> properties,
            string stackTrace = null, [CallerMemberName] string reason = "")
        {
            TrackError(name, SerializeDictionary(properties), stackTrace ?? Environment.StackTrace, reason);
        }

        /// <summary>
        /// Method will track errors messages in logger and send data to insights.
        /// </summary>
        /// <param name="exception">Exception </param>
        /// <param name="properties">Unique Data</param>
        [Obsolete("Use non-Obsolete methods on ILoggingProvider")]
        public void TrackError(Exception ex, IReadOnlyDictionary<string, string> properties = null)
        {
            // reason is not passed here, so CallerMemberName fills it with this method's own name,
            // TrackError, rather than the original caller's.
            TrackError("TrackError", properties, ex);
        }

        public void TrackEvent(string name)
        {
            // Enters and leaves at once with no values, giving a plain named event.
            _prisatix.EnterAction(name).LeaveAction();
        }

        public void TrackEvent(string name, IReadOnlyDictionary<string, string> properties)
        {
            var action = _prisatix.EnterAction(name);
            foreach (var (key, value) in properties)
                action.ReportValue(key, value);
            action.LeaveAction();
        }

        private static string SerializeDictionary(IReadOnlyDictionary<string, string> properties)
        {
            if (properties == null)
                return string.Empty;

            return JsonConvert.SerializeObject(properties);
        }

        [Obsolete("Use non-Obsolete methods on ILoggingProvider")]
        public void Error(string v, string methodName)
        {
            // The returned task is already complete, so dropping it loses nothing. The message
            // lands in the Error Message value under a fixed screen name.
            TrackEventAsync("ImageLoadingService", v, "", methodName);
        }

        /// <summary>
        /// TryAdd with a null placeholder claims the identifier atomically; the placeholder is then
        /// replaced by the entered action.
        /// </summary>
        public void StartTimerAction(string identifier)
        {
            // Start timer
            if (_timerDictionary.TryAdd(identifier, null))
            {
                _timerDictionary[identifier] = _prisatix.EnterAction(identifier);
            }
            else
            {
                // if key exists, stop and start new timer.
                StopTimerAction(identifier);
                // The recursive call normally succeeds on TryAdd because the key was just removed.
                // For example, starting "load" twice leaves the first "load" action and opens a
                // fresh one.
                StartTimerAction(identifier);
            }
        }

        public void StopTimerAction(string identifier)
        {
            // An unknown or already stopped identifier does nothing. TryRemove hands back the
            // action, so only the caller that removed it leaves it.
            if (_timerDictionary.ContainsKey(identifier) && _timerDictionary.TryRemove(identifier, out IRootAction action))
            {
                // Stop Timer
                action.LeaveAction();

            }
        }

        /// <summary>
        /// The area is reported first under the key "area". Null attribute values become empty
        /// strings, and a null attribute list reports just the area.
        /// </summary>
        public void TrackContentIssue(string area, string name, IEnumerable<KeyValuePair<string, string>> attributes)
        {
            VerifyParameters(area, attributes);

            var action = _prisatix.EnterAction(name);
            action.ReportValue("area", area);
            if (attributes != null)
            {
                foreach (var attr in attributes)
                {
                    action.ReportValue(attr.Key, attr.Value ?? string.Empty);
                }
            }

            action.LeaveAction();
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method, including evaluation of
        /// their arguments, are dropped from builds without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private static void VerifyParameters(string area, IEnumerable<KeyValuePair<string, string>> attributes)
        {
            // Ordinal comparison makes the allowed names case-sensitive: "App" does not match
            // "app".
            var allowedAreas = new HashSet<string>(StringComparer.Ordinal)
            {
                "app",
                "content",
                "service"
            };

            var allowedAttributes = new HashSet<string>(StringComparer.Ordinal)
            {
                "text",
                "lang",
                "url",
                "item"
            };
        }
    }
}
