using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A collection view under a header view laid over its top (CustomHeader names it). The list
    /// keeps a blank header of the same height, and scrolling slides the header up with the list
    /// until only its sticky part (StickyHeader names it, at the header's bottom) stays in view.
    /// </summary>
    public class StickyHeaderCollectionView : AutoScrollableCollectionView
    {
        public static readonly BindableProperty CustomHeaderProperty = BindableProperty.Create(
            nameof(CustomHeader), typeof(string), typeof(StickyHeaderCollectionView));

        public static readonly BindableProperty StickyHeaderProperty = BindableProperty.Create(
            nameof(StickyHeader), typeof(string), typeof(StickyHeaderCollectionView));

        private readonly BoxView _headerSpace = new BoxView { Color = Color.Transparent };
        private View _header;

        public StickyHeaderCollectionView()
        {
            Header = _headerSpace;
        }

        public string CustomHeader
        {
            get => (string)GetValue(CustomHeaderProperty);
            set => SetValue(CustomHeaderProperty, value);
        }

        public string StickyHeader
        {
            get => (string)GetValue(StickyHeaderProperty);
            set => SetValue(StickyHeaderProperty, value);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            FindHeader();
        }

        /// <summary>
        /// The header is declared beside this view, so it is looked up by name once both exist.
        /// </summary>
        private View FindHeader()
        {
            if (_header == null && CustomHeader != null)
            {
                _header = this.FindByName<View>(CustomHeader);
                if (_header != null)
                {
                    _header.SizeChanged += (sender, e) => _headerSpace.HeightRequest = _header.Height;
                    _headerSpace.HeightRequest = _header.Height;
                }
            }
            return _header;
        }

        protected override void OnScrolled(ItemsViewScrolledEventArgs e)
        {
            base.OnScrolled(e);
            if (FindHeader() == null)
            {
                return;
            }
            var sticky = StickyHeader == null ? null : this.FindByName<View>(StickyHeader);
            // The header may slide up by all but the sticky part's height.
            var maxSlide = _header.Height - (sticky?.Height ?? 0);
            _header.TranslationY = -System.Math.Max(0, System.Math.Min(e.VerticalOffset, maxSlide));
        }
    }
}
