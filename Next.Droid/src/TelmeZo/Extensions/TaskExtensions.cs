using System.Threading.Tasks;
using AlmeTix.Shared.Infrastructure;

namespace TelmeZo.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task and swallows its failure; callers read IsFaulted and Result after.
        /// </summary>
        public static Task RunSafe(this Task task) => TaskRunner.RunSafe(task);
    }
}
