/*
 * Keeps a status-change callback as a bindable property on one static BindableObject, which must
 * be assigned before the handler is read or set, because both go through it.
 */
using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Extensions
{
    public class ValvaVexImageSourceExtensions
    {
        /// <summary>
        /// The property is registered with ImageSource as its owner type.
        /// </summary>
        public static readonly BindableProperty StatusChangedHandlerProperty = BindableProperty.Create(
            nameof(StatusChangedHandler),
            typeof(Action<bool>),
            typeof(ImageSource));

        public static Action<bool> StatusChangedHandler
        {
            get => GetStatusChangedHandler();
            set => SetStatusChangedHandler(value);
        }

        public static BindableObject BindableObject { get; set; }

        public static Action<bool> GetStatusChangedHandler() =>
            (Action<bool>)BindableObject.GetValue(StatusChangedHandlerProperty);

        public static void SetStatusChangedHandler(Action<bool> value) =>
            BindableObject.SetValue(StatusChangedHandlerProperty, value);
    }
}
