using System;
using AlmeTix.Shared.ColorPopup;

namespace AlmeTix.Android
{
    /// <summary>
    /// Ends the colour popup shown for a LaunchColorPopupMessage: a confirmed colour goes to the
    /// message's action, and either way the popup closes.
    /// </summary>
    public class ColorSelectionAndroidListener : IColorPopupListener
    {
        /// <summary>Tag of the colour popup in the fragment manager.</summary>
        public const string ColorSelectionPopup = "ColorSelectionPopup";

        private readonly LaunchColorPopupMessage _message;
        private readonly Action _closeAction;

        public ColorSelectionAndroidListener(LaunchColorPopupMessage message, Action closeAction)
        {
            _message = message;
            _closeAction = closeAction;
        }

        public void ClosePopup() => _closeAction?.Invoke();

        public void ConfirmColorSelection(ColorPopupOption selectedColor)
        {
            _message.ColorSelectedAction?.Invoke(selectedColor);
            _closeAction?.Invoke();
        }
    }
}
