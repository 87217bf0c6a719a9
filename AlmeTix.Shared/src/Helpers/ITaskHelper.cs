/*
 * Puts a millisecond delay behind an interface, so code that waits can be given a different
 * implementation.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.Helpers
{
    public interface ITaskHelper
    {
        Task Delay(int millisecondsDelay);
    }
}
