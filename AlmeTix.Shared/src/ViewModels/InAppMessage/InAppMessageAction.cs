using System.Windows.Input;

namespace AlmeTix.Shared.ViewModels.InAppMessage
{
    /// <summary>
    /// A button of an in-app message page: its title, whether it is the primary one, and what it
    /// does.
    /// </summary>
    public class InAppMessageAction
    {
        public string Title { get; set; }
        public string AutomationId { get; set; }
        public bool IsPrimaryButton { get; set; }
        public ICommand Command { get; set; }
    }
}
