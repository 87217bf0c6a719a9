/*
 * Reports whether the current client session is international, treating a missing session or
 * config as false.
 */
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    public class ClientSessionInternationalService : IInternationalService
    {
        public bool IsInternational => TelmeZo.Models.ClientSession.Current?.AppConfig?.IsInternational ?? false;
    }
}
