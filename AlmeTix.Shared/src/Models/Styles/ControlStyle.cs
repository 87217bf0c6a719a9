namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Base of every style the control style providers hand out by id; applicators read the
    /// typed subclasses.
    /// </summary>
    public abstract class ControlStyle
    {
    }
}
