/*
 * Plain settable holder for a modal page's title, link text, back and link commands, and binding
 * context.
 */
using System.Windows.Input;

namespace AlmeTix.Shared.ModalPage
{
    public class ModalPageItem
    {
        public ICommand BackCommand { get; set; }
        public string Title { get; set; }
        public string LinkText { get; set; }
        public ICommand LinkCommand { get; set; }
        public object BindingContext { get; set; }
    }
}
