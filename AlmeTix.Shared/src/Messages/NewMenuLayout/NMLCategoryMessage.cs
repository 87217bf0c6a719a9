/*
 * Opens a department in the new menu layout. Each constructor adds at most one extra value: the
 * previous tab or the sender.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages.NewMenuLayout;

public class NMLCategoryMessage : ITinyMessage
{
    public NMLCategoryMessage(Department department)
    {
        Department = department;
    }
    
    public NMLCategoryMessage(Department department, ValvaVexTab previousTab)
    {
        Department = department;
        PreviousTab = previousTab;
    }

    public NMLCategoryMessage(Department department, object sender)
    {
        Department = department;
        Sender = sender;
    }

    public object Sender { get; }
    
    public Department Department { get; }
    
    /// <summary>
    /// Null unless the constructor taking a previous tab was used.
    /// </summary>
    public ValvaVexTab? PreviousTab { get; }
}
