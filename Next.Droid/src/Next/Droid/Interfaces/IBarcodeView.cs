namespace Next.Droid.Interfaces
{
    /// <summary>
    /// A screen opened from the barcode scanner (manual entry, recent scans, not found): Back from it
    /// returns to the scanner's transaction.
    /// </summary>
    public interface IBarcodeView
    {
    }
}
