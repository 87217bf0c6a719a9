/*
 * Carries the row and section of a tapped cell, whether it is expanding, and how many rows are
 * required. All four values come from the constructor. They stay publicly settable, as does
 * Sender, which the constructor leaves null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{       
    /// <summary>
    /// search results collection view cell button tapped message.
    /// </summary>
    public class SearchResultsCollectionViewCellButtonTappedMessage: ITinyMessage
    {
        public object Sender { get; set; }
        public int Row { get; set; }
        public int Section { get; set; }
        public bool Expanding { get; set; }
        public int RowsRequired { get; set; }
        
        public SearchResultsCollectionViewCellButtonTappedMessage(int row, int section, bool expanding, int rowsRequired)
        {
            this.Row = row;
            this.Section = section;
            this.Expanding = expanding;
            this.RowsRequired = rowsRequired;
        }
    }
}
