using System;
using System.Threading.Tasks;

namespace TelmeZo.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task and swallows its failure; callers read IsFaulted and Result after.
        /// </summary>
        public static async Task RunSafe(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }
    }
}
