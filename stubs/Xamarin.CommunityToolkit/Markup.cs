// Stands in for Xamarin.CommunityToolkit.Markup: the fluent C# UI helpers the app calls
// (Bind, Row, Column, ColumnSpan, Invoke).
using System;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Markup
{
    public static class ElementExtensions
    {
        public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty targetProperty, string path = ".",
            BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null, object targetNullValue = null, object fallbackValue = null)
            where TBindable : BindableObject
        {
            bindable.SetBinding(targetProperty, new Binding(path, mode, converter, converterParameter, stringFormat, source)
            {
                TargetNullValue = targetNullValue,
                FallbackValue = fallbackValue
            });
            return bindable;
        }

        public static TElement Invoke<TElement>(this TElement element, Action<TElement> action) where TElement : Element
        {
            action?.Invoke(element);
            return element;
        }
    }

    public static class ViewInGridExtensions
    {
        public static TView Row<TView>(this TView view, int row) where TView : View
        {
            Grid.SetRow(view, row);
            return view;
        }

        public static TView Column<TView>(this TView view, int column) where TView : View
        {
            Grid.SetColumn(view, column);
            return view;
        }

        public static TView ColumnSpan<TView>(this TView view, int span) where TView : View
        {
            Grid.SetColumnSpan(view, span);
            return view;
        }
    }
}

namespace Xamarin.CommunityToolkit.Markup
{
    // Imported by the app with "using static"; none of its row/column helpers are called.
    public static class GridRowsColumns
    {
    }
}
