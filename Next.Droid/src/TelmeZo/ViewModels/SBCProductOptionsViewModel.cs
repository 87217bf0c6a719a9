/*
 * Keeps nullable availability and sort positions for the SBC options screen, and sets that
 * screen's names on the base view model.
 */
namespace TelmeZo.ViewModels
{
    public class SBCProductOptionsViewModel : BaseViewModel
    {
        public int? CurrentSBCAvailabilityPosition { get; set; }

        public int? CurrentSBCSortPosition { get; set; }

        public SBCProductOptionsViewModel() : base()
        {
            ScreenName = "SBC Options";
            PixelScreenName = "furnitureoptions";
        }
    }
}
