/*
 * Three shapes; Portrait is zero, so a default value reads Portrait.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum Orientation
    {
        Portrait,
        Landscape,
        Square,
    }
}
