/*
 * Draws a product picture with optional overlays: a corner view at the top-left and up to two
 * small fit icons stacked near the bottom edge. The four children are created once and kept, and
 * each binding-context change only pushes the current bindable property values into them.
 * Measuring follows the product image alone. LayoutChildren stretches the image over the whole
 * area, gives the corner view its own requested size and puts the icons on the left or right
 * according to the session's flow direction.
 */
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.ProductList
{
    public class ProductListPageImage : Layout<View>
    {
        public static readonly BindableProperty ProductImageSourceProperty =
            BindableProperty.Create(nameof(ProductImageSource), typeof(ImageSource),
                typeof(ProductListPageImage), defaultBindingMode: BindingMode.OneTime);

        public static readonly BindableProperty CornerContentProperty =
            BindableProperty.Create(nameof(CornerContent), typeof(View),
                typeof(ProductListPageImage), defaultBindingMode: BindingMode.OneTime);

        public static readonly BindableProperty IsPetiteProperty =
            BindableProperty.Create(nameof(IsPetite), typeof(bool),
                typeof(ProductListPageImage), false, BindingMode.OneTime);

        public static readonly BindableProperty IsTallProperty =
            BindableProperty.Create(nameof(IsTall), typeof(bool),
                typeof(ProductListPageImage), false, BindingMode.OneTime);

        /// <summary>
        /// Icons are 16 square and sit 6 in from the side and bottom edges, with 4 between the two
        /// when both are stacked.
        /// </summary>
        private const double FitIconSize = 16;
        private const double FitIconMargin = 6;
        private const double FitIconSpacing = 4;
        
        private readonly Image _productImage;
        private readonly ContentView _cornerContentView;

        private readonly Image _fitPetiteImage;
        private readonly Image _fitTallImage;

        public ProductListPageImage()
        {
            _productImage = new Image {Aspect = Aspect.AspectFill};
            _productImage.SetDynamicResource(BackgroundColorProperty, "LoadingBlockColor");
            _fitPetiteImage = new Image {Source = ImageSource.FromFile("petite")};
            _fitTallImage = new Image {Source = ImageSource.FromFile("tall")};
            _cornerContentView = new ContentView { IsClippedToBounds = false };
            CompressedLayout.SetIsHeadless(_cornerContentView, true);
            
            // Children later in the list draw above earlier ones, so the icons and the corner
            // content sit over the product image.
            Children.Add(_productImage);
            Children.Add(_fitTallImage);
            Children.Add(_fitPetiteImage);
            Children.Add(_cornerContentView);
        }

        public ImageSource ProductImageSource
        {
            get => (ImageSource) GetValue(ProductImageSourceProperty);
            set => SetValue(ProductImageSourceProperty, value);
        }

        public View CornerContent
        {
            get => (View) GetValue(CornerContentProperty);
            set => SetValue(CornerContentProperty, value);
        }

        public bool IsPetite
        {
            get => (bool) GetValue(IsPetiteProperty);
            set => SetValue(IsPetiteProperty, value);
        }

        public bool IsTall
        {
            get => (bool) GetValue(IsTallProperty);
            set => SetValue(IsTallProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Clearing the source first means that reassigning the same source as before still
            // counts as a change to the image.
            _productImage.Source = null;
            _productImage.Source = ProductImageSource;
            // A null CornerContent hides the corner view instead of leaving an empty one in place.
            _cornerContentView.IsVisible = CornerContent != null;
            _cornerContentView.Content = CornerContent;
            _fitPetiteImage.IsVisible = IsPetite;
            _fitTallImage.IsVisible = IsTall;
        }

        /// <summary>
        /// The overlays take no part in the requested size; only the product image's measurement is
        /// returned.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return _productImage.Measure(widthConstraint, heightConstraint);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            LayoutChildIntoBoundingRegion(_productImage, new Rectangle(x, y, width, height));
            SizeRequest cornerMeasurement = _cornerContentView.Measure(width, height);
            LayoutChildIntoBoundingRegion(_cornerContentView, new Rectangle(new Point(x, y), cornerMeasurement.Request));

            // The session is resolved on every layout pass to pick the icon side. For a view 200
            // wide, right-to-left puts the icons at x = 200 - 16 - 6 = 178; otherwise they go at x
            // = 6.
            IClientSession sessionProvider = IoCContainer.Current.Resolve<IClientSession>();
            double iconX = FlowDirection.DetermineFlowDirection(sessionProvider) == FlowDirection.RightToLeft
                ? Width - FitIconSize - FitIconMargin
                : FitIconMargin;

            // Icon positions use this layout's own Width and Height. For a view 300 high, the
            // petite icon goes at y = 300 - 16 - 6 = 278. The tall icon goes one icon plus spacing
            // above it, at 300 - 16 - 4 - 16 - 6 = 258, whether or not petite is shown. Hidden
            // icons are not laid out.
            if (IsPetite)
            {
                LayoutChildIntoBoundingRegion(_fitPetiteImage, new Rectangle(iconX, Height - FitIconSize - FitIconMargin, FitIconSize, FitIconSize));
            }
            
            if (IsTall)
            {
                LayoutChildIntoBoundingRegion(_fitTallImage, new Rectangle(iconX, Height - FitIconSize - FitIconSpacing - FitIconSize - FitIconMargin, FitIconSize, FitIconSize));
            }
        }
    }
}
