using System.Collections.ObjectModel;

namespace AlmeTix.Shared.Models.DebuggingTools
{
    /// <summary>
    /// The debug menu's log of recent API requests.
    /// </summary>
    public class ApiRequestsLogViewModel
    {
        public ObservableCollection<RecentRequestRecord> RecentRequests { get; } = new ObservableCollection<RecentRequestRecord>();
    }

    /// <summary>
    /// One row of the request log; a divider row marks where a settings change took effect.
    /// </summary>
    public class RecentRequestRecord
    {
        public bool IsDivider { get; set; }
    }
}
