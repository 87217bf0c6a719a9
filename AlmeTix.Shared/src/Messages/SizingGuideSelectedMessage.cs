/*
 * Asks for the sizing guide of one item code. It says which parts to show, whether the guide is in
 * a tray, and may carry a size selector view model.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.SizeSelector;

namespace AlmeTix.Shared.Messages;

public class SizingGuideSelectedMessage : ITinyMessage
{
    public SizingGuideSelectedMessage(
        string itemcode,
        SizingGuideVisibility visibility = SizingGuideVisibility.ShowBoth,
        bool isInTray = false,
        SizeSelectorViewModel viewModel = null)
    {
        ItemCode = itemcode;
        Visibility = visibility;
        IsInTray = isInTray;
        ViewModel = viewModel;
    }

    public object Sender { get; }

    /// <summary>
    /// Not set by the constructor, so it keeps its default value unless assigned afterwards.
    /// </summary>
    public Department TargetDept { get; set; }
    public string ItemCode { get; set; }
    public SizingGuideVisibility Visibility { get; set; }
    public bool IsInTray { get; set; }
    public SizeSelectorViewModel ViewModel { get; set; }
}
