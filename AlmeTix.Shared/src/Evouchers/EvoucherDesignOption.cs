using AlmeTix.Shared.ObjectModel;

namespace AlmeTix.Shared.Evouchers
{
    /// <summary>
    /// One e-voucher design the user can pick: the colourway's item number and picture, and
    /// whether it is the chosen one.
    /// </summary>
    public class EvoucherDesignOption : ObservableObject
    {
        private bool _isSelected;

        public string ItemNumber { get; set; }

        public string ImageUrl { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
