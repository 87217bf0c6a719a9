using System;
using System.Collections.Generic;
using System.Reflection;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Providers;
using TelmeZo.Services;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.SizeSelector;
using Xunit;

namespace AlmeTix.Tests
{
    public class SizeSelectorViewModelTests
    {
        public class AnalyticsRecorder : DispatchProxy
        {
            public List<object[]> Events = new List<object[]>();
            protected override object Invoke(MethodInfo targetMethod, object[] args) { Events.Add(args); return null; }
        }

        private class Listener : ISizeSelectorListener
        {
            public List<string> Calls = new List<string>();
            public void ClosePopup(Action completionAction = null) => Calls.Add("close");
            public void ConfirmSizeSelection(int sizeOptionIndex) => Calls.Add("confirm " + sizeOptionIndex);
            public void AddToBag() => Calls.Add("add");
            public void AddCollectInStoreItemToBag(string branchId) => Calls.Add("collect " + branchId);
            public void ShowViewSizeGuide(int controlId, string itemNumber, SizingGuideVisibility sizingGuideStyle) => Calls.Add("guide");
            public void ToggleHeart() => Calls.Add("heart");
        }

        [Fact]
        public void AddsTheChosenSizeToTheBagAndNeverASoldOutOne()
        {
            var features = new FeatureService();
            try { Ioc.Default.ConfigureServices(new ServiceCollection().AddSingleton<IFeatureService>(features).BuildServiceProvider()); }
            catch (InvalidOperationException) { }
            var analytics = DispatchProxy.Create<IAnalyticsService, AnalyticsRecorder>();
            var listener = new Listener();
            var vm = new SizeSelectorViewModel(analytics, features, new TranslationProvider()) { SizeSelectorListener = listener };
            var soldOut = new Stock { Status = "SoldOut", Text = "- Sold Out -" };
            vm.LoadProduct(false, new[]
            {
                new ItemInfoOption { Name = "S", OptionNumber = "01", FormattedPrice = "£10" },
                new ItemInfoOption { Name = "M", OptionNumber = "02", FormattedPrice = "£12", Stock = soldOut },
                new ItemInfoOption { Name = "L", OptionNumber = "03", FormattedPrice = "£12" },
            }, null, "123456", null, SizingGuideVisibility.ShowNone, false, false);

            Assert.Equal(new[] { "S - £10", "M - £12", "L - £12" }, vm.SizeOptions.ConvertAll(o => o.Text));
            Assert.Equal("Sold Out", vm.SizeOptions[1].Status);

            vm.SelectedSizeOption = vm.SizeOptions[1];
            vm.SelectionChangedCommand.Execute(null);
            vm.AddToBagCommand.Execute(null);
            Assert.Empty(listener.Calls);

            vm.SelectedSizeOption = vm.SizeOptions[2];
            vm.SelectionChangedCommand.Execute(null);
            Assert.True(vm.SizeOptions[2].IsSelected);
            Assert.False(vm.SizeOptions[1].IsSelected);
            vm.AddToBagCommand.Execute(null);
            Assert.Equal(new[] { "confirm 2", "add" }, listener.Calls);
        }
    }
}
