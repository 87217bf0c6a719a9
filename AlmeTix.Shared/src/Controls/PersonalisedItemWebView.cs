/*
 * Web view that sizes itself to its loaded page and reacts to callbacks from page script through
 * the bound view model. UpdateHeightAsync polls the page until it is complete and has a nonzero
 * scroll height. It then adds an extra height from IAppValueProvider when the page contains an
 * element with class hasDatepicker. FlowersJavaScriptCallBackAsync passes raw callback data to the
 * view model and acts on its result. The value provider is resolved from Ioc.Default in the
 * constructor, so that container must be configured before the control is created.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public class PersonalisedItemWebView : WebView
{
    public static readonly BindableProperty UriProperty =
        BindableProperty.Create(
            nameof(Uri),
            typeof(string),
            typeof(PersonalisedItemWebView),
            null);

    private readonly IAppValueProvider _valueProvider;

    public PersonalisedItemWebView()
    {
        _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
    }

    public string Uri
    {
        get => (string)GetValue(UriProperty);
        set => SetValue(UriProperty, value);
    }

    public async Task UpdateHeightAsync()
    {
        var height = 0D;
        bool documentNotReady = true;
        // Repeats until a nonzero height is read. An unparseable scrollHeight leaves height at 0,
        // so the loop goes round again.
        while (documentNotReady)
        {
            var ready = await EvaluateJavaScriptAsync("document.readyState").ConfigureAwait(true);
            if (ready.Equals("complete", StringComparison.Ordinal))
            {
                await Task.Delay(200);
                double.TryParse(
                    await EvaluateJavaScriptAsync("document.body.scrollHeight").ConfigureAwait(true),
                    out height);

                if (height != 0)
                {
                    documentNotReady = false;
                }
            }
            else
            {
                await Task.Delay(100);
            }
        }

        // An unparseable result leaves isDatePickerVisible false, so no extra height is added.
        bool.TryParse(
            await EvaluateJavaScriptAsync("document.getElementsByClassName(\"hasDatepicker\").length > 0")
                       .ConfigureAwait(true),
            out var isDatePickerVisible);

        if (isDatePickerVisible)
        {
            HeightRequest = height + _valueProvider.PdpPersonalisedItemInlineHeightAddition;
        }
        else
        {
            HeightRequest = height;
        }
    }

    public async Task FlowersJavaScriptCallBackAsync(string data)
    {
        if (data is null)
        {
            return;
        }

        // Does nothing unless the binding context is the personalised item view model and it
        // returns a result. Each flag on that result is acted on independently, so one callback
        // can both resize the view and run script.
        if (BindingContext is PersonalisedItemComponentViewModel pivm)
        {
            var result = pivm.FlowersJavascriptCallback(data);
            if (result is not null)
            {
                if (result.IsFrameResize)
                {
                    HeightRequest = result.Height;
                }

                if (result.IsAddToBagCall)
                {
                    await EvaluateJavaScriptAsync(result.ResultMessage);
                }

                // After a successful add to bag that is neither a fitting nor a measurement, the
                // view is remeasured only for ProductType "Flowers", compared case-insensitively
                // so "flowers" also matches. Every other product type collapses the view to zero
                // height.
                if (result.IsAddToBagSuccessful && !result.IsFitting && !result.IsMeasurement)
                {
                    if (string.Equals(result.ProductType, "Flowers", StringComparison.OrdinalIgnoreCase))
                    {
                        await UpdateHeightAsync();
                    }
                    else
                    {
                        HideView();
                    }
                }
            }
        }
    }

    public void HideView()
    {
        HeightRequest = 0;
    }
}
