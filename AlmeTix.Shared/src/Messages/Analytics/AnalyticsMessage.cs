/*
 * Carries one analytics request, either a screen view or a user property. The constructor used
 * decides which; MessageType tells the receiver which properties are filled, and the others stay
 * null.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Messages.Analytics;

public class AnalyticsMessage : ITinyMessage
{
    public AnalyticsMessage()
    {
        
    }

    public AnalyticsMessage(string screen, Dictionary<string, string> additionalAttributes = null)
    {
        MessageType = AnalyticsMessageType.TrackScreenName;
        Attributes = additionalAttributes;
        ScreenName = screen;
        // Screen name and screen class both get the same string. Attributes stays null when none
        // are passed.
        ScreenClass = screen;
    }

    public AnalyticsMessage(string userPropertyKey, string userPropertyValue)
    {
        MessageType = AnalyticsMessageType.TrackUserProperty;
        UserPropertyKey = userPropertyKey;
        UserPropertyValue = userPropertyValue;
    }
    
    public AnalyticsMessageType MessageType { get; }
    public string ScreenName { get; }
    public string ScreenClass { get; }
    public string UserPropertyKey { get; }
    public string UserPropertyValue { get; }
    public Dictionary<string, string> Attributes { get; }
    public object Sender { get; }
}
