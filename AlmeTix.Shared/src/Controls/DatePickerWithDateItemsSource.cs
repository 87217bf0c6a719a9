/*
 * A Picker subclass that adds only an empty parameterless constructor.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class DatePickerWithDateItemsSource : Picker
    {
        public DatePickerWithDateItemsSource() { }
    }
}
