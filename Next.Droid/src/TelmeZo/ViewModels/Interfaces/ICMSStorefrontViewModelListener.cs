namespace TelmeZo.ViewModels.Interfaces
{
    /// <summary>
    /// The screen showing a CMS storefront: the view model hands it each tapped link, by kind,
    /// and asks it to confirm an item put in the bag.
    /// </summary>
    public interface ICMSStorefrontViewModelListener
    {
        void HandleHelpLink(string url);
        void HandleEmail(string url);
        void HandleTelephone(string url);
        void HandleExternalWeb(string url);
        void HandleStorefrontLink(string url);
        void HandleCategoryLink(string url);
        void HandleBrandsAZLink(string url);
        void HandleProductDetailsPageLink(string url);
        void HandleEvouchersProductDetailsPageLink(string url);
        void HandleGiftCardsProductDetailsPageLink(string url);
        void HandleKeywordSearch(string keyword);
        void HandleSaleClearanceLink(string url);
        void HandlePdf(string url);
        void HandleMyAccount(string url);
        void HandleHomepage(string url);
        void LaunchConfirmationPopUp(string itemNumber, string optionNumber);
    }
}
