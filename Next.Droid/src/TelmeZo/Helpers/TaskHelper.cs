using System.Threading.Tasks;
using AlmeTix.Shared.Helpers;

namespace TelmeZo.Helpers
{
    /// <summary>
    /// Waits with Task.Delay.
    /// </summary>
    public class TaskHelper : ITaskHelper
    {
        public Task Delay(int millisecondsDelay) => Task.Delay(millisecondsDelay);
    }
}
