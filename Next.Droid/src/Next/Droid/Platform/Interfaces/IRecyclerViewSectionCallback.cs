namespace Next.Droid.Platform.Interfaces
{
    /// <summary>
    /// Tells a section item decoration where sections start in a list and what their header says.
    /// </summary>
    public interface IRecyclerViewSectionCallback
    {
        bool IsSection(int position);

        string GetSectionHeader(int position, bool isBrands);
    }
}
