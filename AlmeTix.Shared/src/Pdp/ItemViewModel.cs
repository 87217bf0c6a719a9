using AlmeTix.Shared.ObjectModel;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// One choice on the product page (a colour, a fit, a co-ord): the item, whether it is the
    /// selected one, and the screen reader label IPdpAccessibilityService writes for it.
    /// </summary>
    public class ItemViewModel<T> : ObservableObject
    {
        private bool _isSelected;
        private string _accessibilityLabel;

        public ItemViewModel(T item, bool isSelected = false)
        {
            Item = item;
            _isSelected = isSelected;
        }

        public T Item { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public string AccessibilityLabel
        {
            get => _accessibilityLabel;
            set => SetProperty(ref _accessibilityLabel, value);
        }
    }
}
