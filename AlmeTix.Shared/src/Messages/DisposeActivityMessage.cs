/*
 * Hub message naming an activity type; that same Type object is returned as the message's Sender.
 */
using System;
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class DisposeActivityMessage : ITinyMessage
    {
        private readonly Type _activityType;

        public DisposeActivityMessage(Type activityType)
        {
            _activityType = activityType;
        }

        public object Sender => _activityType;
    }
}
