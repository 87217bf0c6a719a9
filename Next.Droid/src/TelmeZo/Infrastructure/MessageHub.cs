/*
 * Static accessor that resolves the registered ITinyMessengerHub from the container on each read;
 * it is marked obsolete in favour of using the hub directly.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TinyMessenger;
using AlmeTix.Shared;

namespace TelmeZo.Infrastructure
{
    public static class MessageHub
    {
        [Obsolete("Use ITinyMessengerHub directly")]
        public static ITinyMessengerHub Current => Ioc.Default.GetRequiredService<ITinyMessengerHub>();
    }
}
