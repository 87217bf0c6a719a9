using System.Collections.Generic;
using System.ComponentModel;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// A component whose value is chosen among the product's options (e-voucher, gift card), added
    /// to the bag from its selectors.
    /// </summary>
    public abstract class ValueOptionsComponentViewModel : BasePdpComponentViewModel
    {
        protected ValueOptionsComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider)
            : base(context, loggingProvider)
        {
        }

        public IReadOnlyList<ItemInfoOption> ValueOptions => Context?.Options;

        public ItemInfoOption SelectedOption
        {
            get => Context?.ActiveOption;
            set => Context.SelectOptionAsync(value).FireAndForget();
        }

        protected void AddToBag(bool isSideAddToBagClicked) => Context.Bag.AddToBagCommand.Execute(isSideAddToBagClicked ? "true" : null);

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IPdpContext.Options):
                    OnPropertyChanged(nameof(ValueOptions));
                    break;
                case nameof(IPdpContext.ActiveOption):
                    OnPropertyChanged(nameof(SelectedOption));
                    break;
            }
        }
    }
}
