using System;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Providers
{
    /// <summary>
    /// The device's local time.
    /// </summary>
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now => DateTime.Now;
    }
}
