// Stands in for the TinyMessenger library (TinyMessenger.ITinyMessengerHub and its messages/tokens):
// an in-process publish/subscribe hub. A published message reaches every live subscriber whose message
// type it is assignable to; a subscriber's exception does not stop the others.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TinyMessenger
{
    public interface ITinyMessage
    {
        object Sender { get; }
    }

    public sealed class TinyMessageSubscriptionToken : IDisposable
    {
        private readonly WeakReference _hub;
        private readonly Type _messageType;

        public TinyMessageSubscriptionToken(ITinyMessengerHub hub, Type messageType)
        {
            if (hub == null) throw new ArgumentNullException(nameof(hub));
            if (!typeof(ITinyMessage).IsAssignableFrom(messageType)) throw new ArgumentOutOfRangeException(nameof(messageType));
            _hub = new WeakReference(hub);
            _messageType = messageType;
        }

        public void Dispose()
        {
            if (_hub.Target is ITinyMessengerHub hub)
            {
                var unsubscribe = typeof(ITinyMessengerHub).GetMethod(nameof(ITinyMessengerHub.Unsubscribe), new[] { typeof(TinyMessageSubscriptionToken) })
                    .MakeGenericMethod(_messageType);
                unsubscribe.Invoke(hub, new object[] { this });
            }
            GC.SuppressFinalize(this);
        }
    }

    public interface ITinyMessengerHub
    {
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage;
        void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage;
        void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
        Task PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
    }

    public sealed class TinyMessengerHub : ITinyMessengerHub
    {
        private sealed class Subscription
        {
            public TinyMessageSubscriptionToken Token;
            public Type MessageType;
            public Action<object> Deliver;
            public Func<object, bool> Filter;
        }

        private readonly object _padlock = new object();
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
            => Subscribe(deliveryAction, m => true);

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage
        {
            if (deliveryAction == null) throw new ArgumentNullException(nameof(deliveryAction));
            if (messageFilter == null) throw new ArgumentNullException(nameof(messageFilter));
            var token = new TinyMessageSubscriptionToken(this, typeof(TMessage));
            lock (_padlock)
            {
                _subscriptions.Add(new Subscription
                {
                    Token = token,
                    MessageType = typeof(TMessage),
                    Deliver = m => deliveryAction((TMessage)m),
                    Filter = m => messageFilter((TMessage)m),
                });
            }
            return token;
        }

        public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
        {
            if (subscriptionToken == null) throw new ArgumentNullException(nameof(subscriptionToken));
            lock (_padlock)
            {
                _subscriptions.RemoveAll(s => s.Token == subscriptionToken && s.MessageType == typeof(TMessage));
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            List<Subscription> current;
            lock (_padlock)
            {
                current = _subscriptions.Where(s => s.MessageType.IsInstanceOfType(message)).ToList();
            }
            foreach (var subscription in current)
            {
                try
                {
                    if (subscription.Filter(message))
                        subscription.Deliver(message);
                }
                catch (Exception)
                {
                    // As in TinyMessenger: a failing subscriber does not stop delivery to the others.
                }
            }
        }

        // Delivers on a worker thread; the task completes once every subscriber has been called.
        public Task PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            return Task.Run(() => Publish(message));
        }
    }
}
