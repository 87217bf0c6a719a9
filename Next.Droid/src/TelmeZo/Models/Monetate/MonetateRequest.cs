namespace TelmeZo.Models.Monetate
{
    /// <summary>
    /// A request to the decision engine: who is asking (the engine's visitor id, and the
    /// customer id of a signed-in customer) and the events it reports. Names are the engine's
    /// JSON names.
    /// </summary>
    public class MonetateRequest
    {
        public MonetateRequest()
        {
        }

        /// <summary>
        /// An empty rpid leaves customerId empty; feature requests are only sent with one.
        /// </summary>
        public MonetateRequest(string rpid)
        {
            customerId = rpid;
        }

        public string monetateId { get; set; }
        public string customerId { get; set; }
        public MonetateEvent[] events { get; set; }
    }
}
