// Stand-in for the Exponea (Bloomreach) Xamarin SDK: configuration is kept; there is no Exponea backend here, so no in-app
// message arrives, and the app inbox holds the pushes the device is given (Receive).
using System;
using System.Collections.Generic;

namespace Exponea
{
    public interface IExponeaSdk
    {
        bool IsConfigured { get; }
        void Configure(Configuration configuration);
        void SetInAppMessageDelegate(bool overrideDefaultBehavior, bool trackActions, Action<ExponeaSDK.Models.InAppMessage, string, string, bool> action);
        void TrackEvent(Event evt);
        void IdentifyCustomer(CustomerIds customerIds, Dictionary<string, object> properties);
        void Anonymize();
        void TrackPushToken(string token);
        System.Threading.Tasks.Task<IList<ExponeaSDK.Models.MessageItem>> FetchAppInbox();
        System.Threading.Tasks.Task<bool> MarkAppInboxAsRead(ExponeaSDK.Models.MessageItem message);
    }

    public class ExponeaSdk : IExponeaSdk
    {
        Configuration _configuration;
        Action<ExponeaSDK.Models.InAppMessage, string, string, bool> _inAppMessageAction;

        public bool IsConfigured => _configuration != null;
        public void Configure(Configuration configuration) => _configuration = configuration;
        public void SetInAppMessageDelegate(bool overrideDefaultBehavior, bool trackActions, Action<ExponeaSDK.Models.InAppMessage, string, string, bool> action) => _inAppMessageAction = action;

        // Events and the customer's ids and properties stay here; nothing is sent.
        public List<Event> TrackedEvents { get; } = new List<Event>();
        public CustomerIds CustomerIds { get; private set; } = new CustomerIds(null);
        public Dictionary<string, object> CustomerProperties { get; } = new Dictionary<string, object>();
        public string PushToken { get; private set; }

        public void TrackEvent(Event evt) => TrackedEvents.Add(evt);
        public void IdentifyCustomer(CustomerIds customerIds, Dictionary<string, object> properties)
        {
            CustomerIds = customerIds.Registered == null ? CustomerIds : customerIds;
            foreach (var property in properties ?? new Dictionary<string, object>())
            {
                CustomerProperties[property.Key] = property.Value;
            }
        }
        public void Anonymize()
        {
            CustomerIds = new CustomerIds(null);
            CustomerProperties.Clear();
            PushToken = null;
        }
        public void TrackPushToken(string token) => PushToken = token;

        // The inbox holds only the messages put here: none arrive without the backend but the pushes the device receives.
        static readonly List<ExponeaSDK.Models.MessageItem> inbox = new List<ExponeaSDK.Models.MessageItem>();
        public static void Receive(ExponeaSDK.Models.MessageItem push) { lock (inbox) inbox.Add(push); }
        public System.Threading.Tasks.Task<IList<ExponeaSDK.Models.MessageItem>> FetchAppInbox()
        {
            lock (inbox) return System.Threading.Tasks.Task.FromResult<IList<ExponeaSDK.Models.MessageItem>>(new List<ExponeaSDK.Models.MessageItem>(inbox));
        }
        public System.Threading.Tasks.Task<bool> MarkAppInboxAsRead(ExponeaSDK.Models.MessageItem message)
        {
            message.Read = true;
            return System.Threading.Tasks.Task.FromResult(true);
        }
    }

    public class Event
    {
        public Event(string type, IDictionary<string, object> properties)
        {
            Type = type;
            Properties = properties;
        }

        public string Type { get; }
        public IDictionary<string, object> Properties { get; }
    }

    public class CustomerIds
    {
        public CustomerIds(string registered) => Registered = registered;
        public string Registered { get; }
    }

    public class Configuration
    {
        public Configuration(string projectToken, string authorization, string baseUrl)
        {
            ProjectToken = projectToken;
            Authorization = authorization;
            BaseUrl = baseUrl;
        }

        public string ProjectToken { get; }
        public string Authorization { get; }
        public string BaseUrl { get; }
        public IDictionary<string, object> DefaultProperties { get; set; }
        public bool AutomaticSessionTracking { get; set; } = true;
        public AndroidConfiguration AndroidConfiguration { get; set; }
    }

    public class AndroidConfiguration
    {
        public AndroidConfiguration(bool automaticPushNotification) => AutomaticPushNotification = automaticPushNotification;
        public bool AutomaticPushNotification { get; set; }
        public string PushIcon { get; set; }
    }
}

namespace ExponeaSDK.Models
{
    public class InAppMessage
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class MessageItem
    {
        public string Id { get; set; }
        public bool Read { get; set; }
        public double ReceivedTime { get; set; }
        public IDictionary<string, object> Content { get; set; } = new Dictionary<string, object>();
    }
}
