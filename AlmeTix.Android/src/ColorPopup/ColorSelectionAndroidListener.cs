using System;
using AlmeTix.Shared.ColorPopup;

namespace AlmeTix.Android.ColorPopup
{
    /// <summary>
    /// Hands the colour popup's close and confirm to the Android dialog that shows it: a confirmed
    /// colour goes to the message's colour action, then the popup closes.
    /// </summary>
    public class ColorSelectionAndroidListener : IColorPopupListener
    {
        public const string ColorSelectionPopup = "SelectColourPopup";

        private readonly Action _closeAction;
        private readonly Action<ColorPopupOption> _colorSelectedAction;

        public ColorSelectionAndroidListener(Action closeAction, Action<ColorPopupOption> colorSelectedAction = null)
        {
            _closeAction = closeAction;
            _colorSelectedAction = colorSelectedAction;
        }

        public void ClosePopup()
        {
            _closeAction?.Invoke();
        }

        public void ConfirmColorSelection(ColorPopupOption selectedColor)
        {
            _colorSelectedAction?.Invoke(selectedColor);
            ClosePopup();
        }
    }
}
