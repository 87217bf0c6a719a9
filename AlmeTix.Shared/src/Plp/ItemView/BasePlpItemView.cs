using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Plp.ItemView
{
    /// <summary>
    /// A product list tile. Each child says through Section where it goes: the image fills the
    /// width at ImageAspectRatio, the description and the controls (three-pane tiles only) follow
    /// below it at their fixed heights, All covers the whole tile and None is not shown.
    /// </summary>
    public class BasePlpItemView : Layout<View>, IPlpItemView
    {
        public static readonly BindableProperty SectionProperty =
            BindableProperty.CreateAttached("Section", typeof(PlpItemViewSection), typeof(BasePlpItemView), PlpItemViewSection.None,
                propertyChanged: (b, o, n) => ((b as View)?.Parent as BasePlpItemView)?.InvalidateLayout());

        public static readonly BindableProperty ImageAspectRatioProperty =
            BindableProperty.Create(nameof(ImageAspectRatio), typeof(AspectRatio), typeof(BasePlpItemView), default(AspectRatio),
                propertyChanged: OnSizePropertyChanged, defaultValueCreator: _ => DefaultImageAspectRatio());

        public static readonly BindableProperty DescriptionHeightProperty =
            BindableProperty.Create(nameof(DescriptionHeight), typeof(double), typeof(BasePlpItemView), 0d, propertyChanged: OnSizePropertyChanged);

        public static readonly BindableProperty ControlsHeightProperty =
            BindableProperty.Create(nameof(ControlsHeight), typeof(double), typeof(BasePlpItemView), 0d, propertyChanged: OnSizePropertyChanged);

        public static readonly BindableProperty ItemViewLayoutProperty =
            BindableProperty.Create(nameof(ItemViewLayout), typeof(PlpItemViewLayout), typeof(BasePlpItemView), PlpItemViewLayout.TwoPane, propertyChanged: OnSizePropertyChanged);

        /// <summary>
        /// The platform's reader of on-screen image data, for the transition into the product page.
        /// </summary>
        protected static readonly Lazy<IImageViewDataProvider> ImageViewDataProvider =
            new Lazy<IImageViewDataProvider>(() => Ioc.Default.GetService<IImageViewDataProvider>());

        public BasePlpItemView()
        {
            GoToPdpCommand = new RelayCommand<object>(GoToPdp);
            ToggleFavouriteCommand = new RelayCommand<object>(p => (Parent?.BindingContext as IPlpCanToggleFavourite)?.ToggleFavouriteCommand.Execute(p));
            ProductPeekCommand = new RelayCommand<object>(p => (Parent?.BindingContext as IPlpViewModel)?.ProductPeekCommand.Execute(p));
        }

        /// <summary>
        /// Taps are passed to the list's view model in the parent's BindingContext; a tapped colour
        /// first gets the tile's active colour and image data (GetActivePlpItemColor).
        /// </summary>
        public ICommand GoToPdpCommand { get; }

        public ICommand ToggleFavouriteCommand { get; }

        /// <summary>
        /// A long press on the tile's image shows the product's peek.
        /// </summary>
        public ICommand ProductPeekCommand { get; }

        /// <summary>
        /// The colour the tile shows now, with the data of its image on screen; tiles with an image
        /// or carousel override it. The base returns the colour it is given.
        /// </summary>
        public virtual PlpItemColor GetActivePlpItemColor(PlpItemColor plpItemColor) => plpItemColor;

        private void GoToPdp(object parameter)
        {
            var target = parameter is PlpItemColor color ? GetActivePlpItemColor(color) : parameter;
            (Parent?.BindingContext as IPlpCanGoToPdp)?.GoToPdpCommand.Execute(target);
        }

        public static PlpItemViewSection GetSection(BindableObject view) => (PlpItemViewSection)view.GetValue(SectionProperty);

        public static void SetSection(BindableObject view, PlpItemViewSection value) => view.SetValue(SectionProperty, value);

        public AspectRatio ImageAspectRatio
        {
            get => (AspectRatio)GetValue(ImageAspectRatioProperty);
            set => SetValue(ImageAspectRatioProperty, value);
        }

        public double DescriptionHeight
        {
            get => (double)GetValue(DescriptionHeightProperty);
            set => SetValue(DescriptionHeightProperty, value);
        }

        public double ControlsHeight
        {
            get => (double)GetValue(ControlsHeightProperty);
            set => SetValue(ControlsHeightProperty, value);
        }

        public PlpItemViewLayout ItemViewLayout
        {
            get => (PlpItemViewLayout)GetValue(ItemViewLayoutProperty);
            set => SetValue(ItemViewLayoutProperty, value);
        }

        private double ControlsSectionHeight => ItemViewLayout == PlpItemViewLayout.ThreePane ? ControlsHeight : 0d;

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var width = double.IsInfinity(widthConstraint) ? 0d : widthConstraint;
            var contentWidth = Math.Max(0d, width - Padding.HorizontalThickness);
            var height = Padding.VerticalThickness + ImageAspectRatio.GetHeightFromWidth(contentWidth) + DescriptionHeight + ControlsSectionHeight;
            return new SizeRequest(new Size(width, height));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var imageHeight = ImageAspectRatio.GetHeightFromWidth(width);
            foreach (var child in Children)
            {
                if (!child.IsVisible)
                {
                    continue;
                }

                switch (GetSection(child))
                {
                    case PlpItemViewSection.All:
                        LayoutChildIntoBoundingRegion(child, new Rectangle(x, y, width, height));
                        break;
                    case PlpItemViewSection.Image:
                        LayoutChildIntoBoundingRegion(child, new Rectangle(x, y, width, imageHeight));
                        break;
                    case PlpItemViewSection.Description:
                        LayoutChildIntoBoundingRegion(child, new Rectangle(x, y + imageHeight, width, DescriptionHeight));
                        break;
                    case PlpItemViewSection.Controls:
                        LayoutChildIntoBoundingRegion(child, new Rectangle(x, y + imageHeight + DescriptionHeight, width, ControlsSectionHeight));
                        break;
                    default:
                        LayoutChildIntoBoundingRegion(child, new Rectangle(x, y, 0, 0));
                        break;
                }
            }
        }

        private static void OnSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BasePlpItemView)bindable).InvalidateMeasure();
        }

        /// <summary>
        /// The app's product image ratio (width / height, e.g. 0.75 for 3:4); 2:3 without one.
        /// </summary>
        private static AspectRatio DefaultImageAspectRatio()
        {
            var ratio = Ioc.Default.GetService<IAppValueProvider>()?.ImageAspectRatio ?? 0d;
            return ratio > 0 ? new AspectRatio(ratio, 1d) : new AspectRatio(2, 3);
        }
    }
}
