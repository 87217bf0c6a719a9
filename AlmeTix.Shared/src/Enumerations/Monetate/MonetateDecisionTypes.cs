namespace AlmeTix.Shared.Enumerations.Monetate
{
    /// <summary>
    /// Action types a decision request asks the decision engine for.
    /// </summary>
    public static class MonetateDecisionType
    {
        public const string JSON = "monetate:action:OmnichannelJson";
        public const string Recommendation = "monetate:action:OmnichannelRecommendation";
    }

    /// <summary>
    /// Action types of the actions a decision response carries (banners, countdown timers and
    /// features come as JSON actions, ribbons as recommendation actions).
    /// </summary>
    public static class MonetateBannerTypes
    {
        public const string OmnichannelJson = MonetateDecisionType.JSON;
        public const string OmnichannelRecommendation = MonetateDecisionType.Recommendation;
    }

    /// <summary>
    /// Whether the visitor is in an experiment's enabled group; only enabled actions add features.
    /// </summary>
    public enum ControlGroupTypes
    {
        Enabled
    }

    /// <summary>
    /// Message types a banner's JSON action names; credit-page banners need BrariTra.
    /// </summary>
    public enum MonetateBannerContentMessageType
    {
        NextCreditWebPage
    }
}
