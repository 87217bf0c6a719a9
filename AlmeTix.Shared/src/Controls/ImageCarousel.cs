using System.Collections.Generic;
using System.Windows.Input;
using AlmeTix.Shared.Pdp;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A swipeable row of images, one page per ImageCarouselItem, drawn by the platform renderer.
    /// Position is the page shown and follows swipes (two-way). A tap or long press runs its command
    /// with the item's ImageTappedCommandParameter; InitialLoadCompleteCommand runs once the first
    /// images are shown; ImageLoadFailedCommand runs with the image of a page that fails to load.
    /// IndicatorView, named in XAML, is given the carousel's ItemsSource and Position.
    /// </summary>
    public class ImageCarousel : View
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<ImageCarouselItem>), typeof(ImageCarousel), null);

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(ImageCarousel), 0, BindingMode.TwoWay);

        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.Create(nameof(ItemTappedCommand), typeof(ICommand), typeof(ImageCarousel), null);

        public static readonly BindableProperty ItemLongPressCommandProperty =
            BindableProperty.Create(nameof(ItemLongPressCommand), typeof(ICommand), typeof(ImageCarousel), null);

        public static readonly BindableProperty InitialLoadCompleteCommandProperty =
            BindableProperty.Create(nameof(InitialLoadCompleteCommand), typeof(ICommand), typeof(ImageCarousel), null);

        public static readonly BindableProperty ImageLoadFailedCommandProperty =
            BindableProperty.Create(nameof(ImageLoadFailedCommand), typeof(ICommand), typeof(ImageCarousel), null);

        public static readonly BindableProperty IndicatorViewProperty =
            BindableProperty.Create(nameof(IndicatorView), typeof(ImageCarouselIndicatorView), typeof(ImageCarousel), null,
                propertyChanged: (b, o, n) => LinkToIndicatorView((ImageCarousel)b, (ImageCarouselIndicatorView)n));

        public static readonly BindableProperty CellBackgroundColorProperty =
            BindableProperty.Create(nameof(CellBackgroundColor), typeof(Color), typeof(ImageCarousel), Color.Transparent);

        public static readonly BindableProperty CellSpacingProperty =
            BindableProperty.Create(nameof(CellSpacing), typeof(double), typeof(ImageCarousel), 0d);

        public static readonly BindableProperty PeekAreaInsetsProperty =
            BindableProperty.Create(nameof(PeekAreaInsets), typeof(Thickness), typeof(ImageCarousel), default(Thickness));

        public static readonly BindableProperty OffscreenPageLimitProperty =
            BindableProperty.Create(nameof(OffscreenPageLimit), typeof(int), typeof(ImageCarousel), 1);

        public IEnumerable<ImageCarouselItem> ItemsSource
        {
            get => (IEnumerable<ImageCarouselItem>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        public ICommand ItemLongPressCommand
        {
            get => (ICommand)GetValue(ItemLongPressCommandProperty);
            set => SetValue(ItemLongPressCommandProperty, value);
        }

        public ICommand InitialLoadCompleteCommand
        {
            get => (ICommand)GetValue(InitialLoadCompleteCommandProperty);
            set => SetValue(InitialLoadCompleteCommandProperty, value);
        }

        public ICommand ImageLoadFailedCommand
        {
            get => (ICommand)GetValue(ImageLoadFailedCommandProperty);
            set => SetValue(ImageLoadFailedCommandProperty, value);
        }

        [TypeConverter(typeof(ReferenceTypeConverter))]
        public ImageCarouselIndicatorView IndicatorView
        {
            get => (ImageCarouselIndicatorView)GetValue(IndicatorViewProperty);
            set => SetValue(IndicatorViewProperty, value);
        }

        public Color CellBackgroundColor
        {
            get => (Color)GetValue(CellBackgroundColorProperty);
            set => SetValue(CellBackgroundColorProperty, value);
        }

        /// <summary>
        /// Space between pages, in pixels.
        /// </summary>
        public double CellSpacing
        {
            get => (double)GetValue(CellSpacingProperty);
            set => SetValue(CellSpacingProperty, value);
        }

        /// <summary>
        /// How much of the previous and next pages shows at the sides (Left and Right are used).
        /// </summary>
        public Thickness PeekAreaInsets
        {
            get => (Thickness)GetValue(PeekAreaInsetsProperty);
            set => SetValue(PeekAreaInsetsProperty, value);
        }

        /// <summary>
        /// How many pages either side of the shown one are kept ready.
        /// </summary>
        public int OffscreenPageLimit
        {
            get => (int)GetValue(OffscreenPageLimitProperty);
            set => SetValue(OffscreenPageLimitProperty, value);
        }

        static void LinkToIndicatorView(ImageCarousel carousel, ImageCarouselIndicatorView indicatorView)
        {
            indicatorView?.SetBinding(ImageCarouselIndicatorView.ItemsSourceProperty, new Binding(nameof(ItemsSource), source: carousel));
            indicatorView?.SetBinding(ImageCarouselIndicatorView.PositionProperty, new Binding(nameof(Position), source: carousel));
        }
    }
}
