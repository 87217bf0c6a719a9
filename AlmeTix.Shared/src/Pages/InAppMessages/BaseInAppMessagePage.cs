using System.Collections.Generic;
using System.Windows.Input;
using AlmeTix.Shared.ViewModels.InAppMessage;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.InAppMessages
{
    /// <summary>
    /// A full-screen in-app message: an image at the top with a back button over it, the page's
    /// MainContent, and one button per action at the bottom (primary actions filled).
    /// </summary>
    public class BaseInAppMessagePage : ContentPage
    {
        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(BaseInAppMessagePage), null,
                propertyChanged: (b, o, n) => ((BaseInAppMessagePage)b)._image.Source = (ImageSource)n);

        public static readonly BindableProperty MainContentProperty =
            BindableProperty.Create(nameof(MainContent), typeof(View), typeof(BaseInAppMessagePage), null,
                propertyChanged: (b, o, n) => ((BaseInAppMessagePage)b)._mainContent.Content = (View)n);

        public static readonly BindableProperty ActionsProperty =
            BindableProperty.Create(nameof(Actions), typeof(IReadOnlyList<InAppMessageAction>), typeof(BaseInAppMessagePage), null,
                propertyChanged: (b, o, n) => ((BaseInAppMessagePage)b).BuildActions());

        public static readonly BindableProperty BackCommandProperty =
            BindableProperty.Create(nameof(BackCommand), typeof(ICommand), typeof(BaseInAppMessagePage), null,
                propertyChanged: (b, o, n) => ((BaseInAppMessagePage)b)._backButton.Command = (ICommand)n);

        private readonly Image _image = new Image { Aspect = Aspect.AspectFill };
        private readonly ContentView _mainContent = new ContentView { Padding = new Thickness(16) };
        private readonly StackLayout _actions = new StackLayout { Padding = new Thickness(16), Spacing = 8 };
        private readonly Button _backButton = new Button { Text = "‹", AutomationId = "BackButton", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent };

        public BaseInAppMessagePage()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                },
            };
            grid.Children.Add(_image, 0, 0);
            grid.Children.Add(_backButton, 0, 0);
            grid.Children.Add(_mainContent, 0, 1);
            grid.Children.Add(_actions, 0, 2);
            Content = grid;
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public View MainContent
        {
            get => (View)GetValue(MainContentProperty);
            set => SetValue(MainContentProperty, value);
        }

        public IReadOnlyList<InAppMessageAction> Actions
        {
            get => (IReadOnlyList<InAppMessageAction>)GetValue(ActionsProperty);
            set => SetValue(ActionsProperty, value);
        }

        public ICommand BackCommand
        {
            get => (ICommand)GetValue(BackCommandProperty);
            set => SetValue(BackCommandProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _mainContent.BindingContext = BindingContext;
        }

        private void BuildActions()
        {
            _actions.Children.Clear();
            foreach (var action in Actions ?? new List<InAppMessageAction>())
            {
                _actions.Children.Add(new Button
                {
                    Text = action.Title,
                    AutomationId = action.AutomationId,
                    Command = action.Command,
                    BackgroundColor = action.IsPrimaryButton ? Color.Black : Color.Transparent,
                    TextColor = action.IsPrimaryButton ? Color.White : Color.Black,
                    BorderColor = Color.Black,
                    BorderWidth = 1,
                });
            }
        }
    }
}
