using AlmeTix.Shared.Forms.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The e-voucher's recipient, with a button to enter or change it.
    /// </summary>
    public class EvoucherDeliveryView : ContentView
    {
        public EvoucherDeliveryView()
        {
            var details = new Button { Text = ((IMarkupExtension<string>)new TranslateExtension { Text = "Recipient Details" }).ProvideValue(null) };
            details.SetBinding(Button.CommandProperty, nameof(EvoucherDeliveryComponentViewModel.DetailsSelectionCommand));
            var name = new Label();
            name.SetBinding(Label.TextProperty, nameof(EvoucherDeliveryComponentViewModel.RecipientName));
            var email = new Label();
            email.SetBinding(Label.TextProperty, nameof(EvoucherDeliveryComponentViewModel.RecipientEmail));

            this.SetBinding(IsVisibleProperty, nameof(EvoucherDeliveryComponentViewModel.IsVisible));
            Content = new StackLayout { Padding = new Thickness(16, 8), Children = { details, name, email } };
        }
    }
}
