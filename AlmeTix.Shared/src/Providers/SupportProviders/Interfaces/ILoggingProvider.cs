using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace AlmeTix.Shared.Providers.SupportProviders.Interfaces
{
	/// <summary>
	/// Provides simplified access to logging capabilities.
	/// </summary>
	public interface ILoggingProvider
	{
		/// <summary>
		/// Log an error.
		/// </summary>
		/// <param name="v">Error message.</param>
		/// <param name="methodName">Name of the method where the error happened.</param>
		[Obsolete("Use non-Obsolete methods on ILoggingProvider")]
		void Error(string v, string methodName);

#nullable enable
		/// <summary>
		/// TrackEventAsync
		/// </summary>
		/// <param name="screenName">screenname in which the user buttons were clicked or where a response from the server did not return expected results.</param>
		/// <param name="errorMessage">When you have an error message to associated with a particular event. Example: "error" : api/product did not return no items received</param>
		/// <param name="itemNumber">When an specific item number is clicked . Example number to be tracked "ItemId" : "967100471"</param>
		/// <param name="methodName">For Debugging purposes, a tracking placeholder where this method was called</param>
		[Obsolete("Use non-Obsolete methods on ILoggingProvider")]
		Task TrackEventAsync(string screenName = null, string errorMessage = null, string itemNumber = null, [CallerMemberName] string methodName = "");

		/// <summary>
		/// TrackError
		/// </summary>
		[Obsolete("Use non-Obsolete methods on ILoggingProvider")]
		void TrackError(Exception ex, IReadOnlyDictionary<string, string> properties = null);

		/// <summary>
		/// Log an error.
		/// </summary>
		/// <param name="name">Name of the error.</param>
		/// <param name="value">Error value.</param>
		/// <param name="exception">Exception that caused the error. Usually happens when we log an exception.</param>
		/// <param name="reason">Reason the error happened.</param>
		void TrackError(string name, string value, Exception exception, [CallerMemberName] string reason = "");

		/// <summary>
		/// Log an error.
		/// </summary>
		/// <param name="name">Name of the error.</param>
		/// <param name="properties">Error value.</param>
		/// <param name="exception">Exception that caused the error. Usually happens when we log an exception.</param>
		/// <param name="reason">Reason the error happened.</param>
		void TrackError(string name, IReadOnlyDictionary<string, string> properties, Exception exception, [CallerMemberName] string reason = "");

		/// <summary>
		/// Log an error.
		/// </summary>
		/// <param name="name">Name of the error.</param>
		/// <param name="value">Error value.</param>
		/// <param name="stackTrace">The exception stack trace that caused the error.</param>
		/// <param name="reason">Reason the error happened.</param>
		void TrackError(string name, string value, string stackTrace = null, [CallerMemberName] string reason = "");

		/// <summary>
		/// Log an error.
		/// </summary>
		/// <param name="name">Name of the error.</param>
		/// <param name="properties">Error value.</param>
		/// <param name="stackTrace">The exception stack trace that caused the error.</param>
		/// <param name="reason">Reason the error happened.</param>
		void TrackError(string name, IReadOnlyDictionary<string, string> properties, string stackTrace = null, [CallerMemberName] string reason = "");

		/// <summary>
		/// Track event.
		/// </summary>
		/// <param name="name">Name of event.</param>
		void TrackEvent(string name);

		/// <summary>
		/// Track event.
		/// </summary>
		/// <param name="name">Name of event.</param>
		/// <param name="properties">Dictionary of extra properties to attach to this event</param>
		void TrackEvent(string name, IReadOnlyDictionary<string, string> properties);

		/// <summary>
		/// Track event.
		/// </summary>
		/// <param name="screenName">Screen name of the page that the event ocurred in</param>
		/// <param name="errorMessage">Error message description</param>
		/// <param name="itemNumber">Item number associated with the event</param>
		/// <param name="methodName">Method name of the page that the event ocurred in</param>
		/// <param name="key">Optional key</param>
		/// <param name="value">Optional value</param>
		[Obsolete("Use non-Obsolete methods on ILoggingProvider")]
		void TrackEvent(string screenName = null, string errorMessage = null, string itemNumber = null, [CallerMemberName] string methodName = "", string key = "", string value = "");

		/// <summary>
		/// Starts a timer.
		/// </summary>
		/// <param name="identifier">Identifier for the timer.</param>
		void StartTimerAction(string identifier);

		/// <summary>
		/// Stops a timer.
		/// </summary>
		/// <param name="identifier">Identifier for the timer to stop.</param>
		void StopTimerAction(string identifier);

		/// <summary>
		/// TrackContentIssue
		/// </summary>
		/// <param name="area">Content Spot, Content box</param>
		/// <param name="name">Content identifier, e.g. a Sitecore ID (GUID)</param>
		/// <param name="attributes">Checkout, CTA or 404 etc</param>
		void TrackContentIssue(string area, string name, IEnumerable<KeyValuePair<string, string>> attributes);
#nullable restore

		/// <summary>
		/// TrackAppStart
		/// </summary>
		[Obsolete("Use non-Obsolete methods on ILoggingProvider")]
		void TrackAppStart();
	}
}
