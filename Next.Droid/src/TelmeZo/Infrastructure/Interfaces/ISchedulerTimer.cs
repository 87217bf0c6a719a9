using System;

namespace TelmeZo.Infrastructure.Interfaces
{
    /// <summary>
    /// A repeating timer: SchedulerElapsed fires every interval between Start and Stop.
    /// </summary>
    public interface ISchedulerTimer
    {
        event EventHandler<SchedulerEventArgs> SchedulerElapsed;

        double Interval { get; }

        void Start(double interval);

        void Stop();
    }
}
