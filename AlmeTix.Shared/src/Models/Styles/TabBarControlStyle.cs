using Xamarin.Forms;

namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Style of the bottom tab bar and its bag badge.
    /// </summary>
    public class TabBarControlStyle : ControlStyle
    {
        public Color? BackgroundColor { get; set; }
        public Color BagBadgeColor { get; set; }
    }
}
