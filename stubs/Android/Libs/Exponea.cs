// Stand-in for the Exponea (Bloomreach) Xamarin SDK: configuration is kept; there is no Exponea backend here, so no in-app message arrives.
using System;
using System.Collections.Generic;

namespace Exponea
{
    public interface IExponeaSdk
    {
        bool IsConfigured { get; }
        void Configure(Configuration configuration);
        void SetInAppMessageDelegate(bool overrideDefaultBehavior, bool trackActions, Action<ExponeaSDK.Models.InAppMessage, string, string, bool> action);
    }

    public class ExponeaSdk : IExponeaSdk
    {
        Configuration _configuration;
        Action<ExponeaSDK.Models.InAppMessage, string, string, bool> _inAppMessageAction;

        public bool IsConfigured => _configuration != null;
        public void Configure(Configuration configuration) => _configuration = configuration;
        public void SetInAppMessageDelegate(bool overrideDefaultBehavior, bool trackActions, Action<ExponeaSDK.Models.InAppMessage, string, string, bool> action) => _inAppMessageAction = action;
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
}
