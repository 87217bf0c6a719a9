using TelmeZo.Services.Interfaces;

namespace Next.Droid.Platform.Interfaces
{
    /// <summary>
    /// A view holder of the sofas, beds and chairs options list: it shows the option item at its
    /// position.
    /// </summary>
    public interface ISBCItemHolder
    {
        void UpdateUI(ISBCBaseItem item);
    }
}
