namespace AlmeTix.Android.Views.Interfaces
{
    /// <summary>
    /// The app toolbar as screens drive it: its title, its buttons and how it scrolls.
    /// </summary>
    public interface IToolbarUIController
    {
        void SetToolbarTitle(string title, bool ignoreImageReset = false);

        void SetPlpTitle(string title, bool disableActions);

        void AddToolbarTitleText(string title);

        void RemoveToolbarTitleText();

        void CenterToolbarTitleText(bool visible = false);

        void AddSeasonsLogo(string departmentName);

        void RemoveDepartmentLogo();

        void ToggleToolbarScrolling(bool isFixedScrolling);

        void UpdateToolbarVisibility(bool isVisible);

        void UpdateDisplayHomeVisibility(bool isVisible);

        void UpdateCogVisibility(bool isVisible);

        void UpdateOrderTrackingVisibility(bool isVisible);

        void UpdateBrariTraButtonVisibility(bool visible = true);

        void UpdateBellButtonVisibility(bool visible, bool enabled = false);

        void HideBrariTraToolTip();

        void ShowLoadingIndicator(bool visible);
    }
}
