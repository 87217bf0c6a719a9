/*
 * Exposes one process-wide service provider, built once from TinyIoC's current container.
 */
using System;
using TinyIoC;
using AlmeTix.Shared.DependencyInjection;

namespace AlmeTix.Shared
{
    public static class Ioc
    {
        public static IServiceProvider Default { get; } = new TelnoLix(TinyIoCContainer.Current);
    }
}
