using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace AlmeTix.Shared.Home
{
    /// <summary>
    /// The newsletter signup: the email field and subscribe button until the customer has
    /// subscribed, then a thank you.
    /// </summary>
    public class SubscribeView : ContentPage
    {
        public SubscribeView()
        {
            var email = new Entry { Keyboard = Keyboard.Email };
            email.SetBinding(Entry.TextProperty, nameof(SubscribeViewModel.Email));
            email.SetBinding(Entry.PlaceholderProperty, nameof(SubscribeViewModel.EmailPlaceholderText));
            var subscribe = new Button { Text = "Subscribe" };
            subscribe.SetBinding(Button.CommandProperty, nameof(SubscribeViewModel.SubscribeCommand));
            var failed = new Label { Text = "Sorry, we couldn't sign you up. Please try again." };
            failed.SetBinding(IsVisibleProperty, nameof(SubscribeViewModel.HasFailed));
            var form = new StackLayout { Children = { email, subscribe, failed } };
            form.SetBinding(IsVisibleProperty, nameof(SubscribeViewModel.HasSubscribed), converter: new InvertedBoolConverter());

            var thanks = new Label { Text = "Thank you for subscribing." };
            thanks.SetBinding(IsVisibleProperty, nameof(SubscribeViewModel.HasSubscribed));

            Content = new StackLayout { Padding = new Thickness(16), Children = { form, thanks } };
        }
    }
}
