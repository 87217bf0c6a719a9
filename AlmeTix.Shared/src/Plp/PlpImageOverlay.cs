using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Drawn over a product list tile's image: an optional top-left corner view and the petite/tall
    /// fit icons stacked in the bottom corner on the reading-start side. Touches pass through to
    /// the image below.
    /// </summary>
    public class PlpImageOverlay : Layout<View>
    {
        public static readonly BindableProperty CornerContentProperty =
            BindableProperty.Create(nameof(CornerContent), typeof(View), typeof(PlpImageOverlay),
                propertyChanged: (b, o, n) => ((PlpImageOverlay)b).Update());

        public static readonly BindableProperty IsPetiteProperty =
            BindableProperty.Create(nameof(IsPetite), typeof(bool), typeof(PlpImageOverlay), false,
                propertyChanged: (b, o, n) => ((PlpImageOverlay)b).Update());

        public static readonly BindableProperty IsTallProperty =
            BindableProperty.Create(nameof(IsTall), typeof(bool), typeof(PlpImageOverlay), false,
                propertyChanged: (b, o, n) => ((PlpImageOverlay)b).Update());

        private const double FitIconSize = 16;
        private const double FitIconMargin = 6;
        private const double FitIconSpacing = 4;

        private readonly ContentView _cornerContentView = new ContentView { IsClippedToBounds = false, IsVisible = false };
        private readonly Image _fitPetiteImage = new Image { Source = ImageSource.FromFile("petite"), IsVisible = false };
        private readonly Image _fitTallImage = new Image { Source = ImageSource.FromFile("tall"), IsVisible = false };

        public PlpImageOverlay()
        {
            InputTransparent = true;
            Children.Add(_fitTallImage);
            Children.Add(_fitPetiteImage);
            Children.Add(_cornerContentView);
        }

        public View CornerContent
        {
            get => (View)GetValue(CornerContentProperty);
            set => SetValue(CornerContentProperty, value);
        }

        public bool IsPetite
        {
            get => (bool)GetValue(IsPetiteProperty);
            set => SetValue(IsPetiteProperty, value);
        }

        public bool IsTall
        {
            get => (bool)GetValue(IsTallProperty);
            set => SetValue(IsTallProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The corner view is a child of this layout only through its wrapper, so it takes the
            // tile's item from here.
            if (CornerContent != null)
            {
                CornerContent.BindingContext = BindingContext;
            }
        }

        private void Update()
        {
            _cornerContentView.Content = CornerContent;
            _cornerContentView.IsVisible = CornerContent != null;
            _fitPetiteImage.IsVisible = IsPetite;
            _fitTallImage.IsVisible = IsTall;
            InvalidateLayout();
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var cornerSize = _cornerContentView.Measure(width, height).Request;
            LayoutChildIntoBoundingRegion(_cornerContentView, new Rectangle(new Point(x, y), cornerSize));

            // In right-to-left sessions the icons move to the right edge.
            var iconX = FlowDirection.DetermineFlowDirection(IoCContainer.Current.Resolve<IClientSession>()) == FlowDirection.RightToLeft
                ? x + width - FitIconSize - FitIconMargin
                : x + FitIconMargin;
            var petiteY = y + height - FitIconSize - FitIconMargin;
            LayoutChildIntoBoundingRegion(_fitPetiteImage, new Rectangle(iconX, petiteY, FitIconSize, FitIconSize));
            // Tall sits one icon plus spacing above petite's slot.
            LayoutChildIntoBoundingRegion(_fitTallImage, new Rectangle(iconX, petiteY - FitIconSpacing - FitIconSize, FitIconSize, FitIconSize));
        }
    }
}
