using System;
using System.Windows.Input;
using AlmeTix.Shared.Plp.Item;
using Xamarin.Forms;

namespace AlmeTix.Shared.OnScreenAdverts
{
    /// <summary>
    /// An advert slot the platform renderer fills: it loads AdUnitId, or the ad unit and targets of
    /// GoogleAdPlpItem, and reports back through OnAdvertLoaded, OnAdvertLoadFailed and
    /// OnAdvertClicked. A click runs Command with the advert's deep link.
    /// </summary>
    public class OnScreenAdvert : View
    {
        public static readonly BindableProperty AdUnitIdProperty =
            BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(OnScreenAdvert));

        public static readonly BindableProperty GoogleAdPlpItemProperty =
            BindableProperty.Create(nameof(GoogleAdPlpItem), typeof(GoogleAdPlpItem), typeof(OnScreenAdvert));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(OnScreenAdvert));

        public event EventHandler AdLoaded;

        public event EventHandler AdLoadFailed;

        public string AdUnitId
        {
            get => (string)GetValue(AdUnitIdProperty);
            set => SetValue(AdUnitIdProperty, value);
        }

        public GoogleAdPlpItem GoogleAdPlpItem
        {
            get => (GoogleAdPlpItem)GetValue(GoogleAdPlpItemProperty);
            set => SetValue(GoogleAdPlpItemProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public void OnAdvertLoaded() => AdLoaded?.Invoke(this, EventArgs.Empty);

        public void OnAdvertLoadFailed() => AdLoadFailed?.Invoke(this, EventArgs.Empty);

        public void OnAdvertClicked(string deepLink) => Command?.Execute(deepLink);
    }
}
