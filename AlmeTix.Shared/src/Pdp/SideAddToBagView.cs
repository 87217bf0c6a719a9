using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The bag button beside the product images. With its animation on, it grows in from nothing
    /// when it is shown.
    /// </summary>
    public class SideAddToBagView : ContentView
    {
        public static readonly BindableProperty IsSideAddToBagAnimationEnabledProperty =
            BindableProperty.Create(nameof(IsSideAddToBagAnimationEnabled), typeof(bool), typeof(SideAddToBagView), false);

        public SideAddToBagView()
        {
            WidthRequest = 44;
            HeightRequest = 44;
            Content = new Image { Source = "icon_bag", Aspect = Aspect.AspectFit };
            AutomationProperties.SetIsInAccessibleTree(this, true);
            AutomationProperties.SetName(this, "Add to bag");
        }

        public bool IsSideAddToBagAnimationEnabled
        {
            get => (bool)GetValue(IsSideAddToBagAnimationEnabledProperty);
            set => SetValue(IsSideAddToBagAnimationEnabledProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsVisible) && IsVisible && IsSideAddToBagAnimationEnabled)
            {
                Scale = 0;
                this.ScaleTo(1, 300, Easing.CubicOut);
            }
        }
    }
}
