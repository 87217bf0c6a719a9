namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// Whether an animated hide container is shown or hidden.
    /// </summary>
    public enum AnimatedHideContainerState
    {
        Open,
        Closed
    }

    /// <summary>
    /// Which way the container slides when it hides.
    /// </summary>
    public enum AnimatedHideContainerDirection
    {
        BottomUp,
        TopDown
    }
}
