namespace TelmeZo.Models.SBChairs
{
    /// <summary>
    /// How an option step draws its rows. The options list uses the number as the row's view
    /// type: 1 is the fabric row with its swatch groups, 3 and 4 are taken by the section
    /// headers, and any other number gets the plain option row.
    /// </summary>
    public enum CellType
    {
        Fabric = 1,
        Feet = 5,
        Dimensions = 6
    }
}
