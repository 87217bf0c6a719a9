using AlmeTix.Shared.CmsContent.Models;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.Teaser
{
    /// <summary>
    /// A teaser's text block: its title, and under it the call to action when that is visible.
    /// LabelStyling (the CMS font weight and family) sets the title's font over TitleStyle.
    /// </summary>
    public class TeaserText : StackLayout
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            nameof(Title), typeof(string), typeof(TeaserText), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TeaserText)bindable)._titleLabel.Text = (string)newValue);

        public static readonly BindableProperty TitleStyleProperty = BindableProperty.Create(
            nameof(TitleStyle), typeof(Style), typeof(TeaserText), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TeaserText)bindable).UpdateTitleStyle());

        public static readonly BindableProperty LabelStylingProperty = BindableProperty.Create(
            nameof(LabelStyling), typeof(CmsTextStyle), typeof(TeaserText), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TeaserText)bindable).UpdateTitleStyle());

        public static readonly BindableProperty CallToActionProperty = BindableProperty.Create(
            nameof(CallToAction), typeof(string), typeof(TeaserText), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TeaserText)bindable)._callToActionLabel.Text = (string)newValue);

        public static readonly BindableProperty CallToActionStyleProperty = BindableProperty.Create(
            nameof(CallToActionStyle), typeof(Style), typeof(TeaserText), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TeaserText)bindable)._callToActionLabel.Style = (Style)newValue);

        public static readonly BindableProperty CallToActionVisibleProperty = BindableProperty.Create(
            nameof(CallToActionVisible), typeof(bool), typeof(TeaserText), false,
            propertyChanged: (bindable, oldValue, newValue) => ((TeaserText)bindable)._callToActionLabel.IsVisible = (bool)newValue);

        private static readonly CmsFontWeightToFontConverter FontConverter = new CmsFontWeightToFontConverter();

        private readonly Label _titleLabel = new Label();
        private readonly Label _callToActionLabel = new Label { IsVisible = false };

        public TeaserText()
        {
            Children.Add(_titleLabel);
            Children.Add(_callToActionLabel);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public Style TitleStyle
        {
            get => (Style)GetValue(TitleStyleProperty);
            set => SetValue(TitleStyleProperty, value);
        }

        public CmsTextStyle LabelStyling
        {
            get => (CmsTextStyle)GetValue(LabelStylingProperty);
            set => SetValue(LabelStylingProperty, value);
        }

        public string CallToAction
        {
            get => (string)GetValue(CallToActionProperty);
            set => SetValue(CallToActionProperty, value);
        }

        public Style CallToActionStyle
        {
            get => (Style)GetValue(CallToActionStyleProperty);
            set => SetValue(CallToActionStyleProperty, value);
        }

        public bool CallToActionVisible
        {
            get => (bool)GetValue(CallToActionVisibleProperty);
            set => SetValue(CallToActionVisibleProperty, value);
        }

        private void UpdateTitleStyle()
        {
            _titleLabel.Style = TitleStyle;
            if (LabelStyling != null)
            {
                _titleLabel.FontFamily = (string)FontConverter.Convert(LabelStyling, typeof(string), null, null);
            }
        }
    }
}
