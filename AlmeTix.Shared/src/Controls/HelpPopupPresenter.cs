using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// An overlay for a page's help buttons: ShowHelp shows the button's help text
    /// (AutomationProperties.HelpText) in a bubble just below it, and a tap anywhere on the
    /// overlay hides it again.
    /// </summary>
    public class HelpPopupPresenter : ContentView
    {
        private readonly Label _text = new Label { TextColor = Color.White, Margin = new Thickness(12) };
        private readonly Frame _bubble;

        public HelpPopupPresenter()
        {
            _bubble = new Frame
            {
                BackgroundColor = Color.FromHex("#222222"),
                CornerRadius = 4,
                HasShadow = false,
                Padding = 0,
                Margin = new Thickness(16, 0),
                VerticalOptions = LayoutOptions.Start,
                Content = _text
            };
            Content = _bubble;
            IsVisible = false;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsVisible = false) });
        }

        public void ShowHelp(object sender)
        {
            if (!(sender is VisualElement button))
            {
                return;
            }

            _text.Text = AutomationProperties.GetHelpText(button);
            _bubble.TranslationY = PageY(button) - PageY(this) + button.Height;
            IsVisible = true;
        }

        /// <summary>
        /// The element's top on the page: its own and its parents' positions, scrolling taken off.
        /// </summary>
        private static double PageY(VisualElement element)
        {
            var y = 0d;
            for (Element current = element; current is VisualElement visual; current = visual.Parent)
            {
                y += visual.Y + visual.TranslationY - (visual is ScrollView scrollView ? scrollView.ScrollY : 0);
            }
            return y;
        }
    }
}
