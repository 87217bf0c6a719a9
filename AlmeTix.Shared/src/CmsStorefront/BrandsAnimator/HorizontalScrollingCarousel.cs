/*
 * Runs an endless horizontal marquee. The carousel copies ItemsSource into a list, builds two
 * identical HorizontalStripView rows from ItemTemplate and lays them side by side. A background
 * loop then repeatedly asks the main thread to slide both rows by one row width. A
 * ManualResetEvent links the two threads: the loop resets it, RotateStrip starts the animation,
 * and the animation's end sets it so the loop can go round again. Detaching from the parent or
 * setting new items cancels the loop and aborts the animation.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.BrandsAnimator
{
    /// <summary>
    /// Рамка, содержащая 2 элемента - для анимации
    /// </summary>
    public class HorizontalScrollingCarousel : Layout<View>
    {
        #region Properties
        /// <summary>
        /// Every change, including to null, stops the current rotation and rebuilds the strips
        /// through SetItemsSource.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(
                "ItemsSource",
                typeof(IEnumerable),
                typeof(HorizontalScrollingCarousel),
                null,
                propertyChanged: (bindable, oldvalue, newvalue) => ((HorizontalScrollingCarousel)bindable).SetItemsSource());

        /// <summary>
        /// Read only when strips are built, so changing the template alone does not rebuild
        /// existing items.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(
            "ItemTemplate",
            typeof(DataTemplate),
            typeof(HorizontalScrollingCarousel));

        /// <summary>
        /// Copied into each strip when it is created, so later changes reach the strips only after
        /// ItemsSource is set again.
        /// </summary>
        public static readonly BindableProperty SpacingProperty =
        BindableProperty.Create(
            "Spacing",
            typeof(double),
            typeof(HorizontalScrollingCarousel),
            DefaultSpacing);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        #endregion

        private const double DefaultSpacing = 8;
        /// <summary>
        /// Sets the speed: one item slot (cell width plus spacing) scrolls past in this many
        /// seconds.
        /// </summary>
        private const double SecondsPerBrand = 4;

        /// <summary>
        /// Resolved at construction, so IEssentials must be registered in the Ioc container before
        /// a carousel is created, or GetRequiredService throws.
        /// </summary>
        private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();
        /// <summary>
        /// Reset by the background loop before each pass and set on the main thread when the pass
        /// ends or is aborted; the loop blocks on it between passes.
        /// </summary>
        private readonly ManualResetEvent _animationComplete = new ManualResetEvent(false);

        private CancellationTokenSource? _cancellationTokenSource;
        private HorizontalStripView? _strip1;
        private HorizontalStripView? _strip2;
        private List<object> _items = new();

        public HorizontalScrollingCarousel()
        {
            // The strips are wider than the carousel and move outside it, so clipping hides the
            // parts that are off screen.
            IsClippedToBounds = true;
        }

        #region Methods
        /// <summary>
        /// Takes the whole offered width and the tallest child's height, so the carousel fills its
        /// row whatever the strips' length.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            double maxHeight = 0;
            foreach (var child in Children)
            {
                SizeRequest result = child.Measure(widthConstraint, heightConstraint);
                maxHeight = Math.Max(maxHeight, result.Request.Height);
            }

            return new SizeRequest(new Size(widthConstraint, maxHeight));
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            if (_strip1 == null || _strip2 == null)
            {
                return;
            }
            // Both strips get the first one's width, which holds because they are built from the
            // same items. The second starts where the first ends, so a shift of one strip width
            // brings it exactly to where the first began.
            double itemWidth = _strip1.Measure(width, height).Request.Width;
            LayoutChildIntoBoundingRegion(_strip1, new Rectangle(x, y, itemWidth, height));
            LayoutChildIntoBoundingRegion(_strip2, new Rectangle(x + itemWidth, y, itemWidth, height));
        }

        /// <summary>
        /// Child changes don't trigger layout on their own, so SetItemsSource calls
        /// InvalidateMeasure after adding both strips.
        /// </summary>
        protected override bool ShouldInvalidateOnChildAdded(View child) => false;

        protected override bool ShouldInvalidateOnChildRemoved(View child) => false;

        private void SetItemsSource()
        {
            CancelRotateTask();
            _items = new List<object>();
            // With a null or empty source the method returns after cancelling, which leaves any
            // existing strips in place with no rotation running.
            if (ItemsSource == null)
                return;

            foreach (var item in ItemsSource)
                _items.Add(item);

            if (_items.Count == 0)
                return;

            // Two strips with the same content let one enter as the other leaves.
            Children.Clear();
            _strip1 = CreateStrip();
            _strip2 = CreateStrip();

            Children.Add(_strip1);
            Children.Add(_strip2);

            InvalidateMeasure();
            StartRotateTask();
        }

        private void StartRotateTask()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // The loop runs on a thread-pool thread and blocks there between passes, which keeps
            // the main thread free.
            Task.Run(() => RotateAsync(_cancellationTokenSource.Token));
        }

        private void CancelRotateTask()
        {
            // Aborting runs Commit's finished callback, which ends in CompleteAnimation setting
            // the event. A loop blocked in WaitForAnimation then wakes and sees the cancelled
            // token.
            this.AbortAnimation("AnimateAsync");
            _cancellationTokenSource?.Cancel();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Removed from the tree: stop. Added back with built strips and no live rotation:
            // start a new loop.
            if (Parent == null)
            {
                CancelRotateTask();
            }
            else if (_items.Count > 0 && _strip1 != null && _strip2 != null
                && (_cancellationTokenSource == null || _cancellationTokenSource.IsCancellationRequested))
            {
                StartRotateTask();
            }
        }

        private async Task RotateAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                _animationComplete.Reset();
                
                // TranslationX and animations are handled on the main thread, so each pass is
                // started there.
                await _essentials.InvokeOnMainThreadAsync(RotateStrip);
                //ожидаем завершения анимации относительно брендов, а не относительно смещения
                await Task.Run(WaitForAnimation, cancellationToken);
            }
        }

        private Task WaitForAnimation()
        {
            // Blocks this pool thread until CompleteAnimation sets the event.
            _animationComplete.WaitOne();
            //ManualResetEvent не дружит с async-await, поэтому используем костыли
            return Task.CompletedTask;
        }

        private void RotateStrip()
        {
            if (_strip1 == null || _strip2 == null)
            {
                return;
            }

            // Example: CellSize width 100, Spacing 8 and five items give 108 per slot, 27 per
            // second and a strip width of 540. From TranslationX 0 the pass runs 540 units and
            // takes 20 seconds. After an abort at -270 the next pass takes 10 seconds, so the
            // speed stays constant.
            double widthPerSecond = _strip1.GetFirstItemWidth() / SecondsPerBrand;

            double dx = _strip1.GetStripWidth();
            double remainder = dx - Math.Abs(_strip1.TranslationX);
            // The cast truncates toward zero, so a remainder shorter than one second's travel
            // gives a length of 0 ms.
            uint seconds = (uint)(remainder / widthPerSecond);

            // The target is one full strip width: positive for right-to-left layouts, negative
            // otherwise.
            double x = this.IsRtl() ? dx : -dx;
            AnimateAsync(x, seconds * 1000).ContinueWith((animation) =>
            {
                _essentials.BeginInvokeOnMainThread(() =>
                {
                    // This is the flag Xamarin.Forms passes to Commit's finished callback, which
                    // is true when the animation was aborted. CompleteAnimation therefore gets
                    // true only for a pass that ran to its end.
                    bool success = animation.Result;
                    CompleteAnimation(!success);
                });
            });
            InvalidateLayout();
        }

        /// <summary>
        /// Moves both strips together from their current TranslationX to x over length
        /// milliseconds, at 16 ms per frame, with linear easing unless another easing is given. The
        /// task's result is Commit's aborted flag. With no strips it returns false at once.
        /// </summary>
        public Task<bool> AnimateAsync(double x, uint length = 250, Easing? easing = null)
        {
            if (_strip1 == null || _strip2 == null)
            {
                return Task.FromResult(false);
            }

            easing ??= Easing.Linear;

            var tcs = new TaskCompletionSource<bool>();

            // Weak references stop the running animation's callbacks from keeping replaced strips
            // alive.
            var weakView1 = new WeakReference<VisualElement>(_strip1);
            var weakView2 = new WeakReference<VisualElement>(_strip2);

            var animation = new Animation();
            animation.Add(0, 1,
                new Animation(
                    (double f) =>
                    {
                        if (weakView1.TryGetTarget(out VisualElement? view))
                            view.TranslationX = f;
                    },
                    _strip1.TranslationX,
                    x,
                    easing));

            animation.Add(0, 1,
                new Animation(
                    (double f) =>
                    {
                        if (weakView2.TryGetTarget(out VisualElement? view))
                            view.TranslationX = f;
                    },
                    _strip2.TranslationX,
                    x,
                    easing));

            // The handle name must match the one CancelRotateTask passes to AbortAnimation.
            animation.Commit(this, "AnimateAsync", 16, length, null, (f, a) => tcs.SetResult(a));

            return tcs.Task;
        }

        private void CompleteAnimation(bool success)
        {
            if (success)
            {
                // After a full pass strip2 sits where strip1 started, so moving both back to zero
                // shows the same picture and the next pass looks continuous. After an abort the
                // offset is kept, and the next pass resumes from it.
                _strip1!.TranslationX = 0;
                _strip2!.TranslationX = 0;
            }
            _animationComplete.Set();
        }

        private HorizontalStripView CreateStrip()
        {
            var stripView = new HorizontalStripView
            {
                Spacing = Spacing
            };

            foreach (var item in _items)
            {
                // Items whose template gives no View are left out of the strip, and a null
                // ItemTemplate leaves the strip empty.
                if (ItemTemplate?.CreateContent() is View view)
                {
                    view.BindingContext = item;
                    stripView.Children.Add(view);
                }
            }

            return stripView;
        }
        #endregion
    }

    /// <summary>
    /// Lays its children in one row of fixed CellSize slots, each preceded by Spacing. Its widths
    /// set the carousel's scroll distance and speed.
    /// </summary>
    public class HorizontalStripView : Layout<View>
    {
        #region Properties
        private const double DefaultSpacing = 8;

        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(
                "Spacing",
                typeof(double),
                typeof(HorizontalScrollingCarousel),
                DefaultSpacing);

        private static readonly IEssentials Essentials = Ioc.Default.GetRequiredService<IEssentials>();
        /// <summary>
        /// Evaluated once when the type is first used, so IEssentials must be registered by then.
        /// 300 and 115 are divided by the display density: density 2 gives 150 by 57.5.
        /// </summary>
        private static readonly Size DefaultCellSize = new(300 / Essentials.GetDisplayInfo().Density, 115 / Essentials.GetDisplayInfo().Density);

        public static readonly BindableProperty CellSizeProperty =
            BindableProperty.Create(
                "CellSize",
                typeof(Size),
                typeof(HorizontalScrollingCarousel),
                DefaultCellSize);

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        public Size CellSize
        {
            get => (Size)GetValue(CellSizeProperty);
            set => SetValue(CellSizeProperty, value);
        }

        #endregion
        #region Methods
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Ignores the constraints and the children's own sizes. The width equals what
            // GetStripWidth returns.
            return new SizeRequest(new Size((CellSize.Width + Spacing) * Children.Count, CellSize.Height));
        }

        public double GetStripWidth() => (CellSize.Width + Spacing) * Children.Count;

        public double GetFirstItemWidth() => CellSize.Width + Spacing;
        

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            foreach (var child in Children)
            {
                x += Spacing;
                // With Spacing 8 and width 100, children start at x+8, x+116 and x+224. Each takes
                // one 108-wide slot, which matches GetFirstItemWidth.
                LayoutChildIntoBoundingRegion(child, new Rectangle(x, y, CellSize.Width, CellSize.Height));
                x += CellSize.Width;
            }
        }
        #endregion
    }
}
