// Stands in for Xamarin.CommunityToolkit.UI.Views' Expander (a header that shows or hides its content
// when tapped or when IsExpanded changes) and StateLayout/StateView (attached states that swap a layout's
// children for the state view matching the current state, and restore them when the state goes back).
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public class Expander : TemplatedView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).SetHeader((View)o));

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).SetContent((View)o));

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((Expander)b).UpdateContentVisibility());

        private readonly StackLayout _control = new StackLayout { Spacing = 0 };
        private readonly TapGestureRecognizer _headerTap = new TapGestureRecognizer();

        public Expander()
        {
            ControlTemplate = new ControlTemplate(() => _control);
            _headerTap.Tapped += (s, e) =>
            {
                IsExpanded = !IsExpanded;
                Tapped?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler Tapped;

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        private void SetHeader(View oldHeader)
        {
            if (oldHeader != null)
            {
                oldHeader.GestureRecognizers.Remove(_headerTap);
                _control.Children.Remove(oldHeader);
            }
            if (Header != null)
            {
                Header.GestureRecognizers.Add(_headerTap);
                _control.Children.Insert(0, Header);
            }
        }

        private void SetContent(View oldContent)
        {
            if (oldContent != null)
                _control.Children.Remove(oldContent);
            if (Content != null)
            {
                _control.Children.Add(Content);
                UpdateContentVisibility();
            }
        }

        private void UpdateContentVisibility()
        {
            if (Content != null)
                Content.IsVisible = IsExpanded;
        }
    }

    public enum LayoutState { None, Loading, Saving, Success, Error, Empty, Custom }

    public class StateView : ContentView
    {
        public static readonly BindableProperty StateKeyProperty =
            BindableProperty.Create(nameof(StateKey), typeof(LayoutState), typeof(StateView), default(LayoutState));

        public static readonly BindableProperty CustomStateKeyProperty =
            BindableProperty.Create(nameof(CustomStateKey), typeof(string), typeof(StateView));

        public LayoutState StateKey
        {
            get => (LayoutState)GetValue(StateKeyProperty);
            set => SetValue(StateKeyProperty, value);
        }

        public string CustomStateKey
        {
            get => (string)GetValue(CustomStateKeyProperty);
            set => SetValue(CustomStateKeyProperty, value);
        }
    }

    public static class StateLayout
    {
        public static readonly BindableProperty StateViewsProperty =
            BindableProperty.CreateAttached("StateViews", typeof(IList<StateView>), typeof(StateLayout), null,
                defaultValueCreator: b => new List<StateView>());

        public static readonly BindableProperty CurrentStateProperty =
            BindableProperty.CreateAttached("CurrentState", typeof(LayoutState), typeof(StateLayout), default(LayoutState),
                propertyChanged: (b, o, n) => Controller(b)?.SwitchState());

        public static readonly BindableProperty CurrentCustomStateKeyProperty =
            BindableProperty.CreateAttached("CurrentCustomStateKey", typeof(string), typeof(StateLayout), null,
                propertyChanged: (b, o, n) => Controller(b)?.SwitchState());

        static readonly BindableProperty ControllerProperty =
            BindableProperty.CreateAttached("Controller", typeof(StateLayoutController), typeof(StateLayout), null,
                defaultValueCreator: b => b is Layout<View> layout ? new StateLayoutController(layout) : null);

        public static IList<StateView> GetStateViews(BindableObject b) => (IList<StateView>)b.GetValue(StateViewsProperty);
        public static void SetStateViews(BindableObject b, IList<StateView> value) => b.SetValue(StateViewsProperty, value);
        public static LayoutState GetCurrentState(BindableObject b) => (LayoutState)b.GetValue(CurrentStateProperty);
        public static void SetCurrentState(BindableObject b, LayoutState value) => b.SetValue(CurrentStateProperty, value);
        public static string GetCurrentCustomStateKey(BindableObject b) => (string)b.GetValue(CurrentCustomStateKeyProperty);
        public static void SetCurrentCustomStateKey(BindableObject b, string value) => b.SetValue(CurrentCustomStateKeyProperty, value);

        static StateLayoutController Controller(BindableObject b) => (StateLayoutController)b.GetValue(ControllerProperty);

        sealed class StateLayoutController
        {
            private readonly Layout<View> _layout;
            private List<View> _originalContent;

            public StateLayoutController(Layout<View> layout) { _layout = layout; }

            public void SwitchState()
            {
                var state = GetCurrentState(_layout);
                var customKey = GetCurrentCustomStateKey(_layout);
                if (state == LayoutState.None)
                {
                    Restore();
                    return;
                }

                var view = GetStateViews(_layout).FirstOrDefault(v => v.StateKey == state
                    && (state != LayoutState.Custom || string.Equals(v.CustomStateKey, customKey, StringComparison.Ordinal)));

                // No view for this state: the layout shows its own content.
                if (view == null)
                {
                    Restore();
                    return;
                }

                if (_originalContent == null)
                    _originalContent = _layout.Children.ToList();
                _layout.Children.Clear();
                _layout.Children.Add(view);
            }

            private void Restore()
            {
                if (_originalContent == null)
                    return;
                _layout.Children.Clear();
                foreach (var child in _originalContent)
                    _layout.Children.Add(child);
                _originalContent = null;
            }
        }
    }
}
