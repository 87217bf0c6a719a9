using System.Collections.ObjectModel;

namespace AlmeTix.Shared.ObjectModel
{
    /// <summary>
    /// A list of texts that leaves out null or empty ones as they are added, so joining it never
    /// gives empty parts.
    /// </summary>
    public class NotNullOrEmptyStringCollection : Collection<string>
    {
        protected override void InsertItem(int index, string item)
        {
            if (!string.IsNullOrEmpty(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
