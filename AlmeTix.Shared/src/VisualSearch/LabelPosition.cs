namespace AlmeTix.Shared.VisualSearch
{
    /// <summary>
    /// Row of the hotspot's 3x3 grid that holds its label; the value is the row index (the pin is
    /// in row 1).
    /// </summary>
    public enum LabelRowPosition
    {
        Above = 0,
        Center = 1,
        Below = 2,
        Bottom = Below
    }

    /// <summary>
    /// Column of the hotspot's 3x3 grid that holds its label; the value is the column index (the
    /// pin is in column 1).
    /// </summary>
    public enum LabelColumnPosition
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}
