/*
 * Waits for a task up to a timeout without cancelling it; the task keeps running afterwards.
 */
using System;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Extensions
{
    public static class TaskExtensions
    {
        public static async Task<T> WithTimeout<T>(this Task<T> task, TimeSpan timeout, T defaultValue)
        {
            await Task.WhenAny(task, Task.Delay(timeout));

            // A faulted or cancelled task also counts as completed, so Result then rethrows its
            // exception wrapped.
            return task.IsCompleted
                ? task.Result
                : defaultValue;
        }

        public static async Task WithTimeout(this Task task, TimeSpan timeout)
        {
            await Task.WhenAny(task, Task.Delay(timeout));
        }
    }
}
