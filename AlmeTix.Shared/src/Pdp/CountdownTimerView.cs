using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The offer countdown: heading, time left, description and terms.
    /// </summary>
    public class CountdownTimerView : ContentView
    {
        public CountdownTimerView()
        {
            var layout = new StackLayout { Padding = new Thickness(16, 8) };
            foreach (var property in new[]
            {
                nameof(CountdownTimerComponentViewModel.CountdownText),
                nameof(CountdownTimerComponentViewModel.TimeRemainingText),
                nameof(CountdownTimerComponentViewModel.DescriptionText),
                nameof(CountdownTimerComponentViewModel.TermsAndConditionsText),
            })
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, property);
                layout.Children.Add(label);
            }

            this.SetBinding(IsVisibleProperty, nameof(CountdownTimerComponentViewModel.IsVisible));
            Content = layout;
        }
    }
}
