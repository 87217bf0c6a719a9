/*
 * A Picker whose only addition is a settable Action property, DropDownShowed.
 */
using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class CustomPicker : Picker
    {
        public Action DropDownShowed { get; set; }
    }
}
