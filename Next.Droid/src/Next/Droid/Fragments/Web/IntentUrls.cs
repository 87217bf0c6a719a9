namespace Next.Droid.Fragments.Web
{
    /// <summary>
    /// The app links a web checkout returns to; StartTabbedActivity's intent filter takes them
    /// (scheme nxt, host phone).
    /// </summary>
    public static class IntentUrls
    {
        public const string ContinueShopping = "nxt://phone/continueshopping";
        public const string GoToMyAccount = "nxt://phone/account";
    }
}
