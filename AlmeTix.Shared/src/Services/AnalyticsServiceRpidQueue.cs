using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Firebase events that must carry the customer's RPID: sent at once when the session's cookies
    /// hold one, otherwise kept in order and sent when the cookies first bring one.
    /// </summary>
    public class AnalyticsServiceRpidQueue : IAnalyticsServiceRpidQueue
    {
        private readonly IClientSession _clientSession;
        private readonly Queue<(string Category, string Parameter, string Value)> _queue = new Queue<(string, string, string)>();
        private readonly object _lock = new object();

        public AnalyticsServiceRpidQueue(IClientSession clientSession)
        {
            _clientSession = clientSession;
            _clientSession.PropertyChanged += ClientSessionPropertyChanged;
        }

        // Resolved when used, since the analytics service itself may take this queue.
        private IAnalyticsService AnalyticsService => Ioc.Default.GetRequiredService<IAnalyticsService>();

        private bool HasRpid => !string.IsNullOrEmpty(_clientSession.AppCookies?.RPId);

        public void SendEventToFirebase(string eventCategory, string eventParameter, string eventValue)
        {
            lock (_lock)
            {
                if (!HasRpid)
                {
                    _queue.Enqueue((eventCategory, eventParameter, eventValue));
                    return;
                }
            }
            AnalyticsService.SendEventToFirebase(eventCategory, eventParameter, eventValue);
        }

        private void ClientSessionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IClientSession.AppCookies) || !HasRpid)
                return;

            List<(string Category, string Parameter, string Value)> pending;
            lock (_lock)
            {
                pending = new List<(string, string, string)>(_queue);
                _queue.Clear();
            }
            foreach (var item in pending)
            {
                AnalyticsService.SendEventToFirebase(item.Category, item.Parameter, item.Value);
            }
        }
    }
}
