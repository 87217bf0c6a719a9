/*
 * Callbacks that a favourites cell view model uses to drive its view: the size picker, add to bag,
 * notify-me options, email submission results and the add-to-bag button title.
 */
namespace AlmeTix.Shared.ViewModels
{
    public interface IFavouritesCellViewModelDelegate
    {
        void ShowPicker();

        void DoAddToBag();

        void SubmitEmailAddressFailed();

        void ShowThankYouMessage(bool resignResponder);

        void ShowSubmitEmailAddress();

        void ShowNotifyMeOptions(bool animate);

        void UpdateSelectedOptionSize(string optionName);

        void SetUpTitleForAddToBagButton(string title);
    }
}
