namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// An enum to represent a PLP item view section of type <see cref="BasePlpItemView"/>
    /// </summary>
    public enum PlpItemViewSection
    {
        /// <summary>
        /// No section
        /// </summary>
        None,

        /// <summary>
        /// All section
        /// </summary>
        All,

        /// <summary>
        /// Image section
        /// </summary>
        Image,

        /// <summary>
        /// Description section
        /// </summary>
        Description,

        /// <summary>
        /// Controls section
        /// </summary>
        Controls
    }
}
