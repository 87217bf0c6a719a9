/*
 * Hub message carrying a Department and whether it is selected; the department is fixed at
 * construction, while the selected flag can be changed later.
 */
using TinyMessenger;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages
{
    public class PrimaryNavigationSelectedMessage : ITinyMessage
    {
        public object Sender { get; }
        public Department SelectedDepartment { get; }
        public bool Selected { get; set; }

        public PrimaryNavigationSelectedMessage(Department department, bool selected)
        {
            SelectedDepartment = department;
            Selected = selected;
        }
    }
}
