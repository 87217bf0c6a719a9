using System.ComponentModel;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The "Product Code:" row: the item number of the product shown, as the customer reads it.
    /// </summary>
    public class ProductCodeComponentViewModel : BasePdpComponentViewModel
    {
        public ProductCodeComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
        }

        public string ProductCode => Context.FormattedItemNumber;

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.FormattedItemNumber) || e.PropertyName == nameof(IPdpContext.ActiveColor))
                OnPropertyChanged(nameof(ProductCode));
        }
    }
}
