/*
 * Scrolls itself to an item whenever the bound ScrollToIndex changes. While the user scrolls, it
 * writes the first visible item's index straight into its binding context, provided that context
 * implements IAutoScrollableCollectionViewModel.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public class AutoScrollableCollectionView : CollectionView
{
    public static readonly BindableProperty ScrollToIndexProperty
        = BindableProperty.Create(
            nameof(ScrollToIndex),
            typeof(int), typeof(AutoScrollableCollectionView),
            default(int), BindingMode.OneWay);

    public static readonly BindableProperty FirstVisibleItemIndexProperty
        = BindableProperty.Create(
            nameof(FirstVisibleItemIndex),
            typeof(int), typeof(AutoScrollableCollectionView),
            default(int), BindingMode.OneWay);

    public int ScrollToIndex
    {
        get => (int)GetValue(ScrollToIndexProperty);
        set => SetValue(ScrollToIndexProperty, value);
    }

    public int FirstVisibleItemIndex
    {
        get => (int)GetValue(FirstVisibleItemIndexProperty);
        set => SetValue(FirstVisibleItemIndexProperty, value);
    }

    protected override void OnScrolled(ItemsViewScrolledEventArgs e)
    {
        base.OnScrolled(e);
        // Only indexes above zero are pushed, so scrolling back to the very first item leaves the
        // view model holding the last positive index it received.
        if (e.FirstVisibleItemIndex > 0
            && BindingContext is ViewModels.Interfaces.IAutoScrollableCollectionViewModel vm)
            vm.FirstVisibleItemIndex = e.FirstVisibleItemIndex;
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Bindable properties raise a change only when the value differs, so setting the same
        // index twice in a row does not scroll again.
        if (propertyName == "ScrollToIndex")
            ScrollTo(this.ScrollToIndex);
    }
}
