/*
 * Declares a current-time source, marked obsolete in favour of TimeProvider.
 */
using System;

namespace AlmeTix.Shared.Services.Interfaces
{
    [Obsolete("Use TimeProvider")]
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
    }
}
