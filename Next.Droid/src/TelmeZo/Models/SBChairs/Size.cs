/*
 * Extends SBCItem with an integer size id for size choices.
 */
namespace TelmeZo.Models.SBChairs
{
    public class Size : SBCItem
    {
        public int SizeId
        {
            get;
            set;
        }
    }
}
