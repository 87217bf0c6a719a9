/*
 * Hub message asking for size selection to be dismissed, carrying an optional completion action
 * that is null when none is passed.
 */
using System;
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class DismissSizeSelectionMessage: ITinyMessage
    {
        public object Sender { get; }
        public Action CompletionAction { get; }

        public DismissSizeSelectionMessage(Action completionAction = null)
        {
            CompletionAction = completionAction;
        }
    }
}
