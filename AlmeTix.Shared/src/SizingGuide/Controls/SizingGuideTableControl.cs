using Xamarin.Forms;

namespace AlmeTix.Shared.SizingGuide.Controls
{
    /// <summary>
    /// The background of a sizing guide table: striped rows, grid lines and header lines, drawn by
    /// the platform renderer from these properties. Widths and heights are in device-independent
    /// units.
    /// </summary>
    public class SizingGuideTableControl : View
    {
        public static readonly BindableProperty ColumnWidthProperty = BindableProperty.Create(nameof(ColumnWidth), typeof(double), typeof(SizingGuideTableControl), 0d);
        public static readonly BindableProperty ColumnCountProperty = BindableProperty.Create(nameof(ColumnCount), typeof(int), typeof(SizingGuideTableControl), 0);
        public static readonly BindableProperty RowsProperty = BindableProperty.Create(nameof(Rows), typeof(SizingGuideTableRow[]), typeof(SizingGuideTableControl), new SizingGuideTableRow[0]);
        public static readonly BindableProperty PrimaryBackgroundColorProperty = BindableProperty.Create(nameof(PrimaryBackgroundColor), typeof(Color), typeof(SizingGuideTableControl), Color.White);
        public static readonly BindableProperty SecondaryBackgroundColorProperty = BindableProperty.Create(nameof(SecondaryBackgroundColor), typeof(Color), typeof(SizingGuideTableControl), Color.White);
        public static readonly BindableProperty GridLineWidthProperty = BindableProperty.Create(nameof(GridLineWidth), typeof(double), typeof(SizingGuideTableControl), 0d);
        public static readonly BindableProperty GridLineColorProperty = BindableProperty.Create(nameof(GridLineColor), typeof(Color), typeof(SizingGuideTableControl), Color.Default);
        public static readonly BindableProperty GridLineShowHorizontalProperty = BindableProperty.Create(nameof(GridLineShowHorizontal), typeof(bool), typeof(SizingGuideTableControl), true);
        public static readonly BindableProperty GridLineShowVerticalProperty = BindableProperty.Create(nameof(GridLineShowVertical), typeof(bool), typeof(SizingGuideTableControl), true);
        public static readonly BindableProperty HeaderLineWidthProperty = BindableProperty.Create(nameof(HeaderLineWidth), typeof(double), typeof(SizingGuideTableControl), 0d);
        public static readonly BindableProperty HeaderLineColorProperty = BindableProperty.Create(nameof(HeaderLineColor), typeof(Color), typeof(SizingGuideTableControl), Color.Default);
        public static readonly BindableProperty HeaderLineShowHorizontalProperty = BindableProperty.Create(nameof(HeaderLineShowHorizontal), typeof(bool), typeof(SizingGuideTableControl), true);
        public static readonly BindableProperty HeaderLineShowVerticalProperty = BindableProperty.Create(nameof(HeaderLineShowVertical), typeof(bool), typeof(SizingGuideTableControl), true);

        public double ColumnWidth { get => (double)GetValue(ColumnWidthProperty); set => SetValue(ColumnWidthProperty, value); }
        public int ColumnCount { get => (int)GetValue(ColumnCountProperty); set => SetValue(ColumnCountProperty, value); }
        public SizingGuideTableRow[] Rows { get => (SizingGuideTableRow[])GetValue(RowsProperty); set => SetValue(RowsProperty, value); }
        public Color PrimaryBackgroundColor { get => (Color)GetValue(PrimaryBackgroundColorProperty); set => SetValue(PrimaryBackgroundColorProperty, value); }
        public Color SecondaryBackgroundColor { get => (Color)GetValue(SecondaryBackgroundColorProperty); set => SetValue(SecondaryBackgroundColorProperty, value); }
        public double GridLineWidth { get => (double)GetValue(GridLineWidthProperty); set => SetValue(GridLineWidthProperty, value); }
        public Color GridLineColor { get => (Color)GetValue(GridLineColorProperty); set => SetValue(GridLineColorProperty, value); }
        public bool GridLineShowHorizontal { get => (bool)GetValue(GridLineShowHorizontalProperty); set => SetValue(GridLineShowHorizontalProperty, value); }
        public bool GridLineShowVertical { get => (bool)GetValue(GridLineShowVerticalProperty); set => SetValue(GridLineShowVerticalProperty, value); }
        public double HeaderLineWidth { get => (double)GetValue(HeaderLineWidthProperty); set => SetValue(HeaderLineWidthProperty, value); }
        public Color HeaderLineColor { get => (Color)GetValue(HeaderLineColorProperty); set => SetValue(HeaderLineColorProperty, value); }
        public bool HeaderLineShowHorizontal { get => (bool)GetValue(HeaderLineShowHorizontalProperty); set => SetValue(HeaderLineShowHorizontalProperty, value); }
        public bool HeaderLineShowVertical { get => (bool)GetValue(HeaderLineShowVerticalProperty); set => SetValue(HeaderLineShowVerticalProperty, value); }
    }

    /// <summary>
    /// One row of the table as the renderer draws it: its height and whether it is a header row.
    /// </summary>
    public class SizingGuideTableRow
    {
        public double Height { get; set; }

        public bool IsHeader { get; set; }
    }
}
