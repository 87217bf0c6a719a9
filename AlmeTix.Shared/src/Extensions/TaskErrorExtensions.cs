/*
 * Observes a task without awaiting it at the call site and passes any failure to a replaceable
 * static ErrorHandler, which by default logs through the container's logging provider. Exceptions
 * thrown by the handler are swallowed, so the async void method never rethrows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Extensions
{
    public static class TaskErrorExtensions
    {
        /// <summary>
        /// Being async void, the method cannot be awaited; the compiler fills callerMemberName with
        /// the calling member's name.
        /// </summary>
        public static async void FireAndForget(this Task task, IDictionary<string, string> additionalProperties = default,
            [CallerMemberName] string callerMemberName = default)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                //something went wrong... this is outside the view/app context --> log exception
                try
                {
                    // Setting ErrorHandler to null turns off reporting.
                    if (ErrorHandler is null) return;

                    // Extra properties are copied into a new dictionary, so a later duplicate key
                    // overwrites an earlier one.
                    var properties = new Dictionary<string, string>();

                    if (additionalProperties is not null)
                    {
                        foreach (var (key, value) in additionalProperties)
                            properties[key] = value;
                    }

                    ErrorHandler(ex, callerMemberName, properties);
                }
                catch
                {
                    //...and this is interesting!
                }
            }
        }

        private static void SendCrashException(Exception ex, string callerMemberName, IReadOnlyDictionary<string, string> properties)
        {
                // The logging provider is resolved again for each failure.
                Ioc.Default.GetRequiredService<ILoggingProvider>().TrackError(callerMemberName, properties, ex.StackTrace, ex.Message);
        }

        /// <summary>
        /// Assigning a different delegate redirects every report.
        /// </summary>
        public static Action<Exception, string, IReadOnlyDictionary<string, string>> ErrorHandler { get; set; } = SendCrashException;
    }
}
