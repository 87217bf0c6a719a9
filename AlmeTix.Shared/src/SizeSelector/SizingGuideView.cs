using AlmeTix.Shared.Enumerations;
using Xamarin.Forms;

namespace AlmeTix.Shared.SizeSelector
{
    /// <summary>
    /// Place in the size selector where the platform shows the item's sizing guide; the platform
    /// renderer gives it a native host and hands its id to the view model.
    /// </summary>
    public class SizingGuideView : View
    {
        public static readonly BindableProperty ItemNumberProperty = BindableProperty.Create(nameof(ItemNumber), typeof(string), typeof(SizingGuideView));

        public static readonly BindableProperty SizingGuideVisibilityProperty = BindableProperty.Create(nameof(SizingGuideVisibility), typeof(SizingGuideVisibility), typeof(SizingGuideView), SizingGuideVisibility.ShowNone);

        public string ItemNumber
        {
            get => (string)GetValue(ItemNumberProperty);
            set => SetValue(ItemNumberProperty, value);
        }

        public SizingGuideVisibility SizingGuideVisibility
        {
            get => (SizingGuideVisibility)GetValue(SizingGuideVisibilityProperty);
            set => SetValue(SizingGuideVisibilityProperty, value);
        }
    }
}
