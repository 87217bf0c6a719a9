using System.Windows.Input;

namespace AlmeTix.Shared.SizeSelection
{
    /// <summary>
    /// What the size selection tray shows at one moment: its title, the view model of the content
    /// (size selector, sizing guide or stock check), an optional link with its command and an
    /// optional back command.
    /// </summary>
    public class SizeSelectionPageItem
    {
        public string Title { get; set; }

        public string LinkText { get; set; }

        public ICommand LinkCommand { get; set; }

        public ICommand BackCommand { get; set; }

        public object ViewModel { get; set; }
    }
}
