namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// An enum to represent a layout of column grids
    /// </summary>
    public enum PlpItemViewLayout
    {
        /// <summary>
        /// 2 pane view layout
        /// </summary>
        TwoPane,
        /// <summary>
        /// 3 pane view layout
        /// </summary>
        ThreePane
    }
}
