using Xamarin.Forms;

namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Style of a plain view: background, border, corners, padding and size. Every value is
    /// optional; a null leaves the view's own value.
    /// </summary>
    public class ViewControlStyle : ControlStyle
    {
        public ViewControlStyle()
        {
        }

        /// <summary>
        /// Positional order: background colour, rotation x, y, z, rotation, max height, min height.
        /// The British spellings are the same settings under the names some callers use.
        /// </summary>
        public ViewControlStyle(
            Color? backgroundColor = null,
            int? rotationX = null,
            int? rotationY = null,
            int? rotationZ = null,
            int? rotation = null,
            float? maxHeight = null,
            float? minHeight = null,
            Color? borderColor = null,
            Thickness? borderThickness = null,
            CornerRadius? cornerRadius = null,
            bool? visible = null,
            Thickness? borderWidths = null,
            double? height = null,
            double? width = null,
            double? widthRequest = null,
            double? heightRequest = null,
            bool? isConcreteWidth = null,
            Thickness? marginAll = null,
            double? maximumHeightRequest = null,
            double? maximumWidthRequest = null,
            Color? backgroundColour = null,
            Color? borderColour = null)
        {
            BackgroundColour = backgroundColor ?? backgroundColour;
            RotationX = rotationX;
            RotationY = rotationY;
            RotationZ = rotationZ;
            Rotation = rotation;
            MaxHeight = maxHeight;
            MinHeight = minHeight;
            BorderColor = borderColor ?? borderColour;
            BorderWidths = borderThickness ?? borderWidths;
            CornerRadius = cornerRadius;
            if (visible.HasValue)
            {
                MakeInvisible = !visible.Value;
            }
            HeightRequest = height ?? heightRequest;
            WidthRequest = width ?? widthRequest;
            IsConcreteWidth = isConcreteWidth;
            Margin = marginAll;
            MaximumHeightRequest = maximumHeightRequest;
            MaximumWidthRequest = maximumWidthRequest;
        }

        public Color? BackgroundColour { get; set; }

        /// <summary>
        /// The same setting as BackgroundColour.
        /// </summary>
        public Color? BackgroundColor
        {
            get => BackgroundColour;
            set => BackgroundColour = value;
        }

        public Color? BorderColor { get; set; }
        public Thickness? BorderWidths { get; set; }
        public CornerRadius? CornerRadius { get; set; }
        public int? RotationX { get; set; }
        public int? RotationY { get; set; }
        public int? RotationZ { get; set; }
        public int? Rotation { get; set; }
        public float? MaxHeight { get; set; }
        public float? MinHeight { get; set; }
        public bool MakeInvisible { get; set; }
        public double? HeightRequest { get; set; }
        public double? WidthRequest { get; set; }
        public bool? IsConcreteWidth { get; set; }
        public double? MaximumHeightRequest { get; set; }
        public double? MaximumWidthRequest { get; set; }
        public Thickness? Margin { get; set; }

        public Thickness? Padding
        {
            get => LeftPadding == null && TopPadding == null && RightPadding == null && BottomPadding == null
                ? (Thickness?)null
                : new Thickness(LeftPadding ?? 0, TopPadding ?? 0, RightPadding ?? 0, BottomPadding ?? 0);
            set
            {
                LeftPadding = (float?)value?.Left;
                TopPadding = (float?)value?.Top;
                RightPadding = (float?)value?.Right;
                BottomPadding = (float?)value?.Bottom;
            }
        }

        public float? LeftPadding { get; set; }
        public float? TopPadding { get; set; }
        public float? RightPadding { get; set; }
        public float? BottomPadding { get; set; }
    }
}
