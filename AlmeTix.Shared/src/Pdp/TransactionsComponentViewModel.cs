using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The quantity chooser of the product page: from one up to MaxQuantity (five, the most a
    /// customer may order of a gift card).
    /// </summary>
    public class TransactionsComponentViewModel : BasePdpComponentViewModel
    {
        public const int MaxQuantity = 5;
        private int _quantity = 1;

        public TransactionsComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
            IncreaseQuantityCommand = new RelayCommand(() => Quantity++, () => Quantity < MaxQuantity);
            DecreaseQuantityCommand = new RelayCommand(() => Quantity--, () => Quantity > 1);
        }

        public int Quantity
        {
            get => _quantity;
            set
            {
                if (SetProperty(ref _quantity, value))
                {
                    ((RelayCommand)IncreaseQuantityCommand).NotifyCanExecuteChanged();
                    ((RelayCommand)DecreaseQuantityCommand).NotifyCanExecuteChanged();
                }
            }
        }

        public ICommand IncreaseQuantityCommand { get; }

        public ICommand DecreaseQuantityCommand { get; }
    }
}
