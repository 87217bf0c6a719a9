/*
 * Opens the store locator and may carry an animation callback. The callback is a public field and
 * may be null.
 */
using System;
using TinyMessenger;

namespace AlmeTix.Shared.Messages;

public class StoreLocatorMessage : ITinyMessage
{
    public Action AnimationCallBack;
    
    public StoreLocatorMessage(Action animationCallBack = null)
    {
        AnimationCallBack = animationCallBack;
    }

    public object Sender { get; }
}
