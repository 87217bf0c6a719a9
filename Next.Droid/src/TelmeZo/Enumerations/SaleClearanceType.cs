namespace TelmeZo.Enumerations
{
    /// <summary>
    /// Whether a page shows the sale, the clearance, or neither.
    /// </summary>
    public enum SaleClearanceType
    {
        None,
        Sale,
        Clearance
    }
}
