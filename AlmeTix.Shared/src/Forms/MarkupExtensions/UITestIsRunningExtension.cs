/*
 * XAML markup extension that returns a boxed bool, true when the backdoor service's IsUITest
 * equals IsRunning. For example, leaving IsRunning false yields true in a normal run and false
 * under a UI test.
 */
using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Forms.MarkupExtensions
{
    [ContentProperty(nameof(IsRunning))]
    public class UITestIsRunningExtension : IMarkupExtension
    {
        private readonly IUITestBackdoorService _uiTestBackdoorService = Ioc.Default.GetRequiredService<IUITestBackdoorService>();

        public bool IsRunning { get; set; }
        
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return _uiTestBackdoorService.IsUITest == IsRunning;
        }
    }
}
