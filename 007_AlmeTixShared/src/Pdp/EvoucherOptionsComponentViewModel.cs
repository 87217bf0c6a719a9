using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using TinyMessenger;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The e-voucher's design and value: the design is chosen in the design selector (a colour of
    /// the product), the value among the product's options.
    /// </summary>
    public class EvoucherOptionsComponentViewModel : BasePdpComponentViewModel
    {
        public EvoucherOptionsComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ITinyMessengerHub messengerHub)
            : base(context, loggingProvider)
        {
            DesignSelectionCommand = new RelayCommand(() => messengerHub.Publish(new LaunchEvoucherDesignSelectorMessage(
                color => Context.SelectColorAsync(color).FireAndForget(),
                isSideAddToBagClicked => Context.Bag.AddToBagCommand.Execute(isSideAddToBagClicked ? "true" : null),
                false,
                Context)));
        }

        public override bool IsVisible => Context?.IsEvoucher ?? false;

        public string SelectedDesign => Context?.ActiveColor?.Colour;

        public IReadOnlyList<ItemInfoOption> ValueOptions => Context?.Options;

        public ItemInfoOption SelectedOption
        {
            get => Context?.ActiveOption;
            set => Context.SelectOptionAsync(value).FireAndForget();
        }

        public ICommand DesignSelectionCommand { get; }

        protected override void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IPdpContext.ActiveColor):
                    OnPropertyChanged(nameof(SelectedDesign));
                    break;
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
