using AlmeTix.Shared.Enumerations;
using System;

namespace AlmeTix.Shared.SizeSelector
{
    /// <summary>
    /// Receives callbacks related to user interaction with the size selector control.
    /// </summary>
    public interface ISizeSelectorListener
    {
        /// <summary>
        /// Closes the size selector popup.
        /// </summary>
        void ClosePopup(Action completionAction = null);

        /// <summary>
        /// Receives the call back when a size option is selected by the user from the size selector.
        /// </summary>
        /// <param name="sizeOptionIndex">Index of the size option that has been selected.</param>
        void ConfirmSizeSelection(int sizeOptionIndex);

        /// <summary>
        /// Adds the current selection to the bag.
        /// </summary>
        void AddToBag();

        /// <summary>
        /// Adds the selected size for collection at the given branch.
        /// </summary>
        void AddCollectInStoreItemToBag(string branchId);

        /// <summary>
        /// Opens the size guide for the item, in the given visibility style.
        /// </summary>
        void ShowViewSizeGuide(int controlId, string itemNumber, SizingGuideVisibility sizingGuideStyle);

        void ToggleHeart();
    }
}
