using System.Windows.Input;

namespace AlmeTix.Shared.ViewModels.Interfaces
{
    /// <summary>
    /// Home page footer: customer service phone line, call-charge note and copyright.
    /// </summary>
    public interface IHomeFooterViewModel : IBaseViewModel
    {
        bool ShowSupportText { get; }

        string PhoneNumber { get; }

        string SupportText { get; }

        string CallChargeText { get; }

        string CopyrightText { get; }

        ICommand OpenDialerCommand { get; }
    }
}
