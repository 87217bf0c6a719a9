namespace AlmeTix.Shared.ShoppingBag
{
    /// <summary>
    /// Type of notification to display in the shopping bag.
    /// </summary>
    public enum BagNotificationType
    {
        /// <summary>
        /// Numeric values are fixed explicitly, so existing members must keep their numbers when
        /// new ones are added.
        /// </summary>
        Unknown = 0,
        PersonalisedGift = 1,
        /// <summary>
        /// The spelling Descrepancy stays as it is, because renaming a member breaks code and
        /// serialised names that refer to it.
        /// </summary>
        Descrepancy = 2,
        StaffDescrepancy = 3,
        PersonalisedFlowers = 4,
        GiftCard = 5
    }
}
