using System.Collections.ObjectModel;

namespace AlmeTix.Shared.ObjectModel
{
    /// <summary>
    /// An observable list a screen binds to and edits in place (e.g. the app inbox's messages).
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
    }
}
