/*
 * Banner view: anything nested inside it in XAML becomes its Content, and it carries a bindable
 * IsError flag.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    [ContentProperty("Content")]
    public partial class InformationBanner : ContentView
    {
        /// <summary>
        /// Defaults to false, and its one-way binding mode lets bound values flow into the banner
        /// but not back.
        /// </summary>
        public static readonly BindableProperty IsErrorProperty =
            BindableProperty.CreateAttached("IsError", typeof(bool), typeof(InformationBanner), false,
                BindingMode.OneWay);

        public bool IsError
        {
            get => (bool)GetValue(IsErrorProperty);
            set => SetValue(IsErrorProperty, value);
        }

        public InformationBanner()
        {
            InitializeComponent();
        }
    }
}
