using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;

namespace AlmeTix.Shared.Effects
{
    /// <summary>
    /// Attached settings of the app's own views. StyleId styles a label with the control style
    /// the control style provider holds under that id; IsFlowDirectionScaled mirrors a view in
    /// right-to-left layouts.
    /// </summary>
    public static class ValvaVex
    {
        public static readonly BindableProperty StyleIdProperty =
            BindableProperty.CreateAttached("StyleId", typeof(string), typeof(ValvaVex), null, propertyChanged: OnStyleIdChanged);

        public static readonly BindableProperty IsFlowDirectionScaledProperty =
            BindableProperty.CreateAttached("IsFlowDirectionScaled", typeof(bool), typeof(ValvaVex), false, propertyChanged: OnIsFlowDirectionScaledChanged);

        public static string GetStyleId(BindableObject view) => (string)view.GetValue(StyleIdProperty);

        public static void SetStyleId(BindableObject view, string value) => view.SetValue(StyleIdProperty, value);

        public static bool GetIsFlowDirectionScaled(BindableObject view) => (bool)view.GetValue(IsFlowDirectionScaledProperty);

        public static void SetIsFlowDirectionScaled(BindableObject view, bool value) => view.SetValue(IsFlowDirectionScaledProperty, value);

        private static void OnStyleIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var provider = Ioc.Default.GetService<IControlStyleProvider>();
            if (bindable is Label label && newValue is string styleId && provider != null
                && provider.TryGetStyle(styleId, out LabelControlStyle style) && style != null)
            {
                ApplyLabelStyle(label, style);
            }
        }

        private static void ApplyLabelStyle(Label label, LabelControlStyle style)
        {
            if (style.FontDescriptor != null)
            {
                label.FontFamily = Device.RuntimePlatform == Device.iOS
                    ? style.FontDescriptor.FontPostScriptName
                    : $"{style.FontDescriptor.FontPath}#{style.FontDescriptor.FontFamilyName}";
            }

            if (style.FontSize.HasValue) label.FontSize = style.FontSize.Value;
            label.FontAttributes = style.FontAttributes;
            if (style.TextColor.HasValue) label.TextColor = style.TextColor.Value;
            if (style.TextAlignment.HasValue) label.HorizontalTextAlignment = style.TextAlignment.Value;
            if (style.LineHeight.HasValue) label.LineHeight = style.LineHeight.Value;
            if (style.LetterSpacing.HasValue) label.CharacterSpacing = style.LetterSpacing.Value;
            if (style.LinesMax.HasValue) label.MaxLines = style.LinesMax.Value;
            if (style.Padding.HasValue) label.Padding = style.Padding.Value;
            if (style.BackgroundColor.HasValue) label.BackgroundColor = style.BackgroundColor.Value;

            var decorations = TextDecorations.None;
            if (style.Underline == true) decorations |= TextDecorations.Underline;
            if (style.Strikethrough == true) decorations |= TextDecorations.Strikethrough;
            label.TextDecorations = decorations;
        }

        private static void OnIsFlowDirectionScaledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is VisualElement element)
            {
                element.ScaleX = (bool)newValue && Device.FlowDirection == FlowDirection.RightToLeft ? -1 : 1;
            }
        }
    }
}
