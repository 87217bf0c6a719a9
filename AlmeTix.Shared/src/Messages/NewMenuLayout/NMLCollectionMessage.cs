/*
 * Carries the collections of one department category in the new menu layout, with flags for
 * sale-event and seasons departments. Every value can be changed after construction.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages.NewMenuLayout;

public class NMLCollectionMessage : ITinyMessage
{
    /// <summary>
    /// isSeasonsDepartment is optional and defaults to false, while isSaleEventDepartment must
    /// always be passed.
    /// </summary>
    public NMLCollectionMessage(List<Category> collections, Department department, string category, bool isSaleEventDepartment, bool isSeasonsDepartment = false)
    {
        Department = department;
        Category = category;
        Collections = collections;
        IsSaleEventDepartment = isSaleEventDepartment;
        IsSeasonsDepartment = isSeasonsDepartment;
    }

    public object Sender { get; }
    
    public List<Category> Collections { get; set; }

    public Department Department { get; set; }
    public string Category { get; set; }
    public bool IsSaleEventDepartment { get; set; }
    public bool IsSeasonsDepartment { get; set; }
}
