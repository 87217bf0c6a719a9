/*
 * Feeds the view model's message list into a RecyclerView. Each row gets a holder built from the
 * item_app_inbox layout; it is styled once when created and refilled on every bind. Row taps go
 * back to the action the caller supplied. The list is held by reference, so the owner must call
 * NotifyDataSetChanged after changing it.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Exponea.AppInbox;

namespace Next.Droid.Fragments.AppInbox
{
    public class AppInboxAdapter : RecyclerView.Adapter
    {
        private readonly IReadOnlyList<ExponeaAppInboxMessage> _messages;
        private readonly Action<ExponeaAppInboxMessage> _openMessageAction;
        private AppInboxViewHolder _appInboxViewHolder;
        public override int ItemCount => _messages.Count;

        public AppInboxAdapter(IReadOnlyList<ExponeaAppInboxMessage> messages, Action<ExponeaAppInboxMessage> openMessageAction)
        {
            _messages = messages;
            _openMessageAction = openMessageAction;

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders of any other type are left unbound.
            if (!(holder is AppInboxViewHolder appInboxViewHolder))
            {
                return;
            }

            appInboxViewHolder.Update(_messages[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.item_app_inbox, parent, false);
            // Styles are applied once per created holder rather than per bind, because recycled
            // holders keep them.
            _appInboxViewHolder = new AppInboxViewHolder(view, (message) =>
            {
                _openMessageAction.Invoke(message);
            });
            _appInboxViewHolder.ApplyStyles();
            return _appInboxViewHolder;
        }
    }
}
