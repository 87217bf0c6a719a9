using System.Threading.Tasks;

namespace AlmeTix.Shared.ViewModels.Interfaces
{
    /// <summary>
    /// The account and sign-out bar.
    /// </summary>
    public interface ISignOutBarViewModel : IBaseViewModel
    {
        string AccountLabelText { get; }

        bool CanSignOut { get; }

        void ShowMyAccount();

        Task SignOutAsync();
    }
}
