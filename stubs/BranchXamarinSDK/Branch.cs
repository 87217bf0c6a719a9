// Stands in for the Branch Xamarin SDK's shared types (namespace BranchXamarinSDK): the Branch singleton
// (which the platform entry point, BranchAndroid in stubs/Android, creates), events, the link data a
// session hands back, and the session callback interface. Events, identity and request metadata are
// kept by the instance; there is no Branch service on this machine to send them to.
using System;
using System.Collections.Generic;

namespace BranchXamarinSDK
{
    public class BranchException : Exception
    {
        public BranchException(string message) : base(message) { }
    }

    public class BranchError
    {
        public BranchError(string errorMessage, int errorCode = 0)
        {
            ErrorMessage = errorMessage;
            ErrorCode = errorCode;
        }

        public string ErrorMessage { get; }
        public int ErrorCode { get; }
    }

    public enum BranchEventType
    {
        ADD_TO_CART,
        ADD_TO_WISHLIST,
        VIEW_CART,
        INITIATE_PURCHASE,
        PURCHASE,
        VIEW_ITEM,
        VIEW_ITEMS,
        COMPLETE_REGISTRATION,
        Purchase = PURCHASE,
        CompleteRegistration = COMPLETE_REGISTRATION,
        ViewItemList = VIEW_ITEMS,
    }

    public class BranchEvent
    {
        public BranchEvent(BranchEventType branchEventType) : this(branchEventType.ToString()) { IsStandardEvent = true; }

        public BranchEvent(string customEventName)
        {
            EventName = customEventName;
        }

        public string EventName { get; }
        public bool IsStandardEvent { get; }
        public string Description { get; private set; }
        public string TransactionID { get; private set; }
        public IDictionary<string, string> CustomData { get; } = new Dictionary<string, string>();

        public void SetDescription(string description) => Description = description;

        public void SetTransactionID(string transactionID) => TransactionID = transactionID;

        // A key added again keeps its latest value.
        public void AddCustomData(string key, string value) => CustomData[key] = value;
    }

    public class BranchLinkProperties
    {
        public string feature = string.Empty;
        public string channel = string.Empty;
        public Dictionary<string, string> controlParams = new Dictionary<string, string>();
    }

    public class BranchUniversalObject
    {
        public string canonicalUrl = string.Empty;
    }

    public interface IBranchBUOSessionInterface
    {
        void InitSessionComplete(BranchUniversalObject buo, BranchLinkProperties blp);
        void SessionRequestError(BranchError error);
    }

    public interface IBranchIdentityInterface
    {
        void IdentitySet(Dictionary<string, object> data);
        void IdentityRequestError(BranchError error);
    }

    public class Branch
    {
        // Set by the platform's Init (BranchAndroid.Init); GetInstance fails before that, as in the SDK.
        protected static Branch branch;

        protected BranchLinkProperties lastReferringLinkProperties;

        private readonly object _padlock = new object();
        private readonly List<BranchEvent> _sentEvents = new List<BranchEvent>();
        private readonly Dictionary<string, string> _requestMetadata = new Dictionary<string, string>();

        public static bool EnableLogging { get; set; }

        public static Branch GetInstance()
            => branch ?? throw new BranchException("You must initialize Branch before you can use the Branch object!");

        private string _identity;

        public virtual void SendEvent(BranchEvent branchEvent)
        {
            if (branchEvent == null) throw new ArgumentNullException(nameof(branchEvent));
            lock (_padlock)
                _sentEvents.Add(branchEvent);
        }

        public virtual void SetIdentity(string user, IBranchIdentityInterface callback = null)
        {
            _identity = user;
            callback?.IdentitySet(new Dictionary<string, object> { { "identity", user } });
        }

        public virtual void SetRequestMetadata(string key, string value)
        {
            lock (_padlock)
                _requestMetadata[key] = value;
        }

        public virtual BranchLinkProperties GetLastReferringBranchLinkProperties()
            => lastReferringLinkProperties ?? new BranchLinkProperties();
    }
}
