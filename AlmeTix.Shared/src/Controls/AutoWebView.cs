/*
 * Renders bound HtmlText inside a generated HTML page styled from the font, colours, alignment,
 * line height and text direction, then sizes the view to that content. The view shows either a
 * collapsed height of a configured number of lines or the full measured height when IsExpanded is
 * true. Content-related property changes call UpdateContent, which rebuilds the page and resets
 * CollapsedHeight. UpdateHeightAsync then polls the page through JavaScript for its height and
 * sets HeightRequest and CanExpand. The three services are resolved from Ioc.Default when each
 * instance is constructed, so they must be registered before the control is created.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Enumerations;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public class AutoWebView : WebView
{
    public static readonly BindableProperty LinkColorProperty
        = BindableProperty.Create(
            nameof(LinkColor),
            typeof(Color), typeof(AutoWebView),
            Color.Blue, BindingMode.OneWay);

    public static readonly BindableProperty TextColorProperty
        = BindableProperty.Create(
            nameof(TextColor),
            typeof(Color), typeof(AutoWebView),
            Color.Black, BindingMode.OneWay);

    public static readonly BindableProperty IsExpandedProperty
        = BindableProperty.Create(
            nameof(IsExpanded),
            typeof(bool), typeof(AutoWebView),
            default(bool), BindingMode.OneWay);

    /// <summary>
    /// Outside code can read CanExpand but cannot set it, because setting it needs this key. It
    /// stays true until the first height measurement replaces it.
    /// </summary>
    public static readonly BindablePropertyKey CanExpandPropertyKey
        = BindableProperty.CreateReadOnly(
            nameof(CanExpand),
            typeof(bool), typeof(AutoWebView),
            true);

    public static readonly BindableProperty CanExpandProperty
        = CanExpandPropertyKey.BindableProperty;

    public static readonly BindableProperty TextTransformProperty
        = BindableProperty.Create(
            nameof(TextTransform),
            typeof(TextTransform), typeof(AutoWebView),
            default(TextTransform), BindingMode.OneWay);

    public static readonly BindableProperty LineHeightProperty
        = BindableProperty.Create(
            nameof(LineHeight),
            typeof(double), typeof(AutoWebView),
            default(double), BindingMode.OneWay);

    public static readonly BindableProperty FontSizeProperty
        = BindableProperty.Create(
            nameof(FontSize),
            typeof(int), typeof(AutoWebView),
            default(int), BindingMode.OneWay);

    public static readonly BindableProperty HorizontalTextAlignmentProperty
        = BindableProperty.Create(
            nameof(HorizontalTextAlignment),
            typeof(TextAlignment), typeof(AutoWebView),
            default(TextAlignment), BindingMode.OneWay);

    public static readonly BindableProperty HtmlTextProperty
        = BindableProperty.Create(
            nameof(HtmlText),
            typeof(string), typeof(AutoWebView),
            default(string), BindingMode.OneWay);

    /// <summary>
    /// GetRequiredService throws if the service is not registered, which makes construction of the
    /// control fail.
    /// </summary>
    private readonly IFontProvider _fontProvider = Ioc.Default.GetRequiredService<IFontProvider>();
    private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
    private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

    /// <summary>
    /// Prevents a second polling loop from starting while one runs. A change made during a run is
    /// not queued, but the running loop re-reads IsExpanded and the measured height on every pass.
    /// </summary>
    private bool _isUpdatingHeight;
    private int _updateHeightRetryCount;
    private int _updateHeightSuccessCount;

    /// <summary>
    /// Stays 0 until UpdateContent has built a page, and UpdateHeightAsync does nothing while it is
    /// 0.
    /// </summary>
    public double CollapsedHeight { get; private set; }
    public double MaxHeight { get; private set; }
    public Color LinkColor
    {
        get => (Color)GetValue(LinkColorProperty);
        set => SetValue(LinkColorProperty, value);
    }

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    public bool CanExpand
    {
        get => (bool)GetValue(CanExpandProperty);
        private set => SetValue(CanExpandPropertyKey, value);
    }

    public TextTransform TextTransform
    {
        get => (TextTransform)GetValue(TextTransformProperty);
        set => SetValue(TextTransformProperty, value);
    }

    public double LineHeight
    {
        get => (double)GetValue(LineHeightProperty);
        set => SetValue(LineHeightProperty, value);
    }

    public int FontSize
    {
        get => (int)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public TextAlignment HorizontalTextAlignment
    {
        get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
        set => SetValue(HorizontalTextAlignmentProperty, value);
    }

    public string HtmlText
    {
        get => (string)GetValue(HtmlTextProperty);
        set => SetValue(HtmlTextProperty, value);
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Expanding or collapsing only needs a new height. The listed content properties rebuild
        // the page first. Colour and alignment changes alone do not rebuild it; they take effect
        // on the next rebuild.
        if (propertyName == "IsExpanded")
            UpdateHeightAsync().FireAndForget();
        else if (propertyName == "TextTransform" || propertyName == "LineHeight" || propertyName == "FontSize" ||
                 propertyName == "HtmlText")
        {
            UpdateContent();
            UpdateHeightAsync().FireAndForget();
        }
    }

    async Task UpdateHeightAsync()
    {
        if (CollapsedHeight == 0 || _isUpdatingHeight) return;

        _isUpdatingHeight = true;
        this._updateHeightRetryCount = 0;
        this._updateHeightSuccessCount = 0;

        // Runs at most 11 passes, 400 ms apart. It stops early on the fourth pass that finds a
        // positive HeightRequest, because the page may still be laying out when the first
        // measurements come back.
        while (_updateHeightRetryCount <= 10)
        {
            var pMargin = 0;
            try
            {
                var webViewHeight =
                    await this.EvaluateJavaScriptAsync("document.getElementById('main').scrollHeight");

                pMargin = await IncludePMargin();

                // If the result does not parse, for example while the page is still loading,
                // MaxHeight keeps its previous value, which may come from an earlier call.
                if (double.TryParse(webViewHeight, out var newHeight))
                {
                    MaxHeight = newHeight + pMargin;
                }
            }
            catch
            {
                // If JavaScript fails, the view falls back to three collapsed heights when no
                // height is known yet, and polling stops.
                if (MaxHeight <= 0) MaxHeight = DefaultCollapsedHeight * 3;
                break;
            }

            if (MaxHeight > 0)
            {
                // Content only slightly taller than the default (less than 20 more) is shown in
                // full rather than offering an expansion. Example: FontSize 14, LineHeight 1.5 and
                // a line count of 3 give 63; a measured 75 makes CollapsedHeight 75, so CanExpand
                // is false.
                if (MaxHeight > DefaultCollapsedHeight && MaxHeight < DefaultCollapsedHeight + 20)
                {
                    CollapsedHeight = MaxHeight;
                }
                else
                {
                    // Paragraph gaps push lines down, so the margin is added. Example: a measured
                    // 200 with pMargin 14 gives min(77, 200) = 77, so CanExpand is true.
                    CollapsedHeight = Math.Min(DefaultCollapsedHeight + pMargin, MaxHeight);
                }
            }

            CanExpand = MaxHeight > CollapsedHeight;

            var newViewHeight = this.IsExpanded ? MaxHeight : CollapsedHeight;
            if (HeightRequest != newViewHeight && newViewHeight > 0)
                HeightRequest = newViewHeight;

            // HeightRequest stays at its unset value until a positive height has been applied, so
            // only passes after that count toward the early stop.
            if (HeightRequest > 0)
            {
                _updateHeightSuccessCount++;
                if (_updateHeightSuccessCount > 3)
                    break;
            }

            _updateHeightRetryCount++;
            await Task.Delay(400);
        }

        _isUpdatingHeight = false;
    }

    void UpdateContent()
    {
        // Bindings can arrive in any order, so the page is built only once text, font size and
        // line height are all set. Until then CollapsedHeight stays 0 and height polling is
        // skipped.
        if (string.IsNullOrWhiteSpace(this.HtmlText) || FontSize == 0 || LineHeight == 0)
            return;

        var font = _fontProvider.GetFont(ValvaVexFontWeight.Regular, "");
        var htmlAlignment = this.HorizontalTextAlignment.GetHtmlTextAlignment();
        var direction = _clientSession.GetHtmlDirection();

        // Colour components are doubles scaled by 256 and truncated; for example 0.5 becomes 128.
        var linkColor = $"rgb({(int)(LinkColor.R * 256)},{(int)(LinkColor.G * 256)},{(int)(LinkColor.B * 256)})";
        var textColor = $"rgb({(int)(TextColor.R * 256)},{(int)(TextColor.G * 256)},{(int)(TextColor.B * 256)})";

        // The content is wrapped in the div with id 'main', which UpdateHeightAsync measures. The
        // ::after rule clears floats so that floated content counts toward the div's scrollHeight.
        var htmlContent =
            $"<html dir='{direction}'><head><style>" +
            "html { -webkit-text-size-adjust: none }" +
            "#main::after { content: ''; display: table; clear: both }" +
            $"a, a:hover, a:visited {{ color: {linkColor}; }}" +
            $"@font-face {{ font-family: '{font.FontPostScriptName}'; src: url('{font.FontPath}') format('opentype'); }}" +
            $"body {{ color: {textColor}; margin: 0; text-align: {htmlAlignment}; line-height: {LineHeight}; text-transform: {TextTransform.ToString().ToLower()}; font-size: {FontSize}; font-family: '{font.FontPostScriptName}'; }}" +
            $"td {{ font-size: {FontSize}; word-wrap: anywhere }}" +
            "</style>" +
            "<meta name='viewport' content='user-scalablable=no, initial-scale=1, maximum-scale=1'/>" +
            "</head><body><div id='main'>" +
            $"{HtmlText}" +
            "</div></body></html>";

        // The source is replaced only when the generated HTML differs, so an unchanged page is not
        // reloaded.
        if (Source == null || (Source is HtmlWebViewSource htmlSource && htmlSource.Html != htmlContent))
        {
            Source = new HtmlWebViewSource { Html = htmlContent };
        }

        // Setting a nonzero CollapsedHeight here is what lets the UpdateHeightAsync call that
        // follows in OnPropertyChanged proceed.
        CollapsedHeight = DefaultCollapsedHeight;
    }

    /// <summary>
    /// Height in pixels of the configured number of lines. Example: 14 × 1.5 × 3 = 63.
    /// </summary>
    private double DefaultCollapsedHeight => FontSize * LineHeight * _valueProvider.PdpDescriptionCollapsedHeightLineCount;

    /// <summary>
    /// Approximates paragraph margins as one FontSize per paragraph after the first. When the line
    /// count is under 3, at most 3 paragraphs are counted. Example: 5 paragraphs with a line count
    /// of 2 give (3 − 1) × FontSize; with a line count of 4 they give 4 × FontSize. Zero or one
    /// paragraph, or an unparsable count, gives 0.
    /// </summary>
    private async Task<int> IncludePMargin()
    {
        var countStr = await this.EvaluateJavaScriptAsync("document.getElementsByTagName('p').length");
        var tagCount = 0;
        var includeFirstLineOnly = _valueProvider.PdpDescriptionCollapsedHeightLineCount < 3;

        if (int.TryParse(countStr, out var pCount))
        {
            tagCount = includeFirstLineOnly ? Math.Min(pCount, 3) : pCount;
        }

        return tagCount > 1 ? (tagCount - 1) * FontSize : 0;
    }
}
