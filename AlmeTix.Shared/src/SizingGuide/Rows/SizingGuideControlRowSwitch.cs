using System.Windows.Input;
using AlmeTix.Shared.Models.SizeGuide;

namespace AlmeTix.Shared.SizingGuide.Rows
{
    /// <summary>
    /// One button of the sizing guide's switch row: the measurement unit it selects and the
    /// command run, with this switch as parameter, when it is tapped.
    /// </summary>
    public class SizingGuideControlRowSwitch
    {
        public SizeGuideSwitch Switch { get; set; }

        public ICommand SelectedCommand { get; set; }
    }
}
