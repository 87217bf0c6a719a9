// Stands in for Xamarin.CommunityToolkit's converters (Xamarin.CommunityToolkit.Converters) that the app's
// XAML and code use: InvertedBool, IsNullOrEmpty/IsNotNullOrEmpty, BoolToObject, EnumToInt, VariableMultiValue.
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Converters")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Behaviors")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Effects")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]
[assembly: XmlnsPrefix("http://xamarin.com/schemas/2020/toolkit", "xct")]

namespace Xamarin.CommunityToolkit.Converters
{
    public class InvertedBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Invert(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Invert(value);

        static bool Invert(object value)
            => value is bool result ? !result : throw new ArgumentException("Value is not a valid boolean", nameof(value));
    }

    public class IsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null || (value is string str && string.IsNullOrWhiteSpace(str));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }

    public class IsNotNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => !(value == null || (value is string str && string.IsNullOrWhiteSpace(str)));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }

    public class BoolToObjectConverter : IValueConverter
    {
        public object TrueObject { get; set; }

        public object FalseObject { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool result
                ? (result ? TrueObject : FalseObject)
                : throw new ArgumentException("Value is not a valid boolean", nameof(value));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value.Equals(TrueObject))
                return true;
            if (value != null && value.Equals(FalseObject))
                return false;
            throw new ArgumentException($"Value is neither {TrueObject} nor {FalseObject}", nameof(value));
        }
    }

    public class EnumToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is Enum ? System.Convert.ToInt32(value, culture) : throw new ArgumentException($"{value} is not a valid enumeration type");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int intValue && targetType.IsEnum && Enum.IsDefined(targetType, intValue))
                return Enum.ToObject(targetType, intValue);
            throw new ArgumentException($"{value} is not valid for {targetType.Name}");
        }
    }

    public enum MultiBindingCondition { None, All, Any, Exact, GreaterThan, LessThan }

    public class VariableMultiValueConverter : IMultiValueConverter
    {
        public MultiBindingCondition ConditionType { get; set; }

        public int Count { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0)
                return false;

            var boolValues = values.OfType<bool>().ToArray();
            if (boolValues.Length != values.Length)
                return false;

            var trueCount = boolValues.Count(v => v);
            return ConditionType switch
            {
                MultiBindingCondition.Any => trueCount >= 1,
                MultiBindingCondition.None => trueCount == 0,
                MultiBindingCondition.Exact => trueCount == Count,
                MultiBindingCondition.GreaterThan => trueCount > Count,
                MultiBindingCondition.LessThan => trueCount < Count,
                _ => trueCount == boolValues.Length,
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only "all true" and "none true" say what each source held.
            if (!(value is bool boolValue) || targetTypes.Any(t => !t.IsAssignableFrom(typeof(bool))))
                return null;
            if (boolValue && ConditionType == MultiBindingCondition.All)
                return targetTypes.Select(t => (object)true).ToArray();
            if (boolValue && ConditionType == MultiBindingCondition.None)
                return targetTypes.Select(t => (object)false).ToArray();
            return null;
        }
    }
}
