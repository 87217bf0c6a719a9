using Xamarin.Forms;

namespace AlmeTix.Shared.Effects
{
    /// <summary>
    /// Accessibility settings a view carries for the platform's screen reader: whether it reads as
    /// a button, and up to two custom actions offered on it.
    /// </summary>
    public static class Accessibility
    {
        public static readonly BindableProperty IsAccessibilityButtonProperty =
            BindableProperty.CreateAttached("IsAccessibilityButton", typeof(bool), typeof(Accessibility), false);

        public static readonly BindableProperty CustomActionProperty =
            BindableProperty.CreateAttached("CustomAction", typeof(CustomAction), typeof(Accessibility), null, propertyChanged: OnActionChanged);

        public static readonly BindableProperty SecondaryCustomActionProperty =
            BindableProperty.CreateAttached("SecondaryCustomAction", typeof(CustomAction), typeof(Accessibility), null, propertyChanged: OnActionChanged);

        public static bool GetIsAccessibilityButton(BindableObject view) => (bool)view.GetValue(IsAccessibilityButtonProperty);

        public static void SetIsAccessibilityButton(BindableObject view, bool value) => view.SetValue(IsAccessibilityButtonProperty, value);

        public static CustomAction GetCustomAction(BindableObject view) => (CustomAction)view.GetValue(CustomActionProperty);

        public static void SetCustomAction(BindableObject view, CustomAction value) => view.SetValue(CustomActionProperty, value);

        public static CustomAction GetSecondaryCustomAction(BindableObject view) => (CustomAction)view.GetValue(SecondaryCustomActionProperty);

        public static void SetSecondaryCustomAction(BindableObject view, CustomAction value) => view.SetValue(SecondaryCustomActionProperty, value);

        /// <summary>
        /// The action binds against the view it is set on, so its bindings see the view's context.
        /// </summary>
        private static void OnActionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is CustomAction action)
            {
                action.BindingContext = bindable.BindingContext;
                bindable.BindingContextChanged += (s, e) => action.BindingContext = bindable.BindingContext;
            }
        }
    }

    /// <summary>
    /// A named action the screen reader offers on a view; choosing it runs Command.
    /// </summary>
    public class CustomAction : BindableObject
    {
        public static readonly BindableProperty NameProperty =
            BindableProperty.Create(nameof(Name), typeof(string), typeof(CustomAction), null);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(CustomAction), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CustomAction), null);

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        public System.Windows.Input.ICommand Command
        {
            get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
    }
}
