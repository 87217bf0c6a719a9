/*
 * Holds one selectable size for display: its text, status and availability flags are fixed at
 * construction, and only the selection can change, which raises PropertyChanged so a bound view
 * can update.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace AlmeTix.Shared.SizeSelector;

public class SizeOption : INotifyPropertyChanged
{
    public SizeOption(
        string text,
        string optionNumber,
        string status,
        bool isAvailableOnline,
        bool isStockCheckEnabled,
        bool canFindSimilar,
        ICommand findSimilarCommand)
    {
        Status = status;
        Text = text;
        OptionNumber = optionNumber;
        IsAvailableOnline = isAvailableOnline;
        IsStockCheckEnabled = isStockCheckEnabled;
        CanFindSimilar = canFindSimilar;
        FindSimilarCommand = findSimilarCommand;
    }

    public string Status { get; }
    public string Text { get; }
    public string OptionNumber { get; }
    public bool IsAvailableOnline { get; }
    public bool IsStockCheckEnabled { get; }
    public bool CanFindSimilar { get; }
    public ICommand FindSimilarCommand { get; }
    /// <summary>
    /// A sold-out option, where IsAvailableOnline is false, stays enabled only when
    /// IsStockCheckEnabled is true.
    /// </summary>
    public bool IsEnabled => IsAvailableOnline || IsStockCheckEnabled;

    private bool _isSelected;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Raises the notification on every set, even when the value is unchanged.
            _isSelected = value;
            OnPropertyChanged();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
