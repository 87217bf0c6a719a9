using System;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Infrastructure
{
    /// <summary>
    /// Awaits a task without letting its failure escape: callers then look at the task itself
    /// (IsCompleted, IsFaulted) before reading its Result.
    /// </summary>
    public static class TaskRunner
    {
        public static async Task RunSafe(Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception)
            {
                // The fault stays on the task for the caller to see.
            }
        }

        public static Task RunSafe<T>(Task<T> task) => RunSafe((Task)task);
    }
}
