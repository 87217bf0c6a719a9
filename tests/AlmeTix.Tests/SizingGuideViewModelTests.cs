using System.Collections.Generic;
using System.Reflection;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SizingGuide;
using Xunit;

namespace AlmeTix.Tests
{
    public class SizingGuideViewModelTests
    {
        [Fact]
        public void AValidGuideOpensOnItsFirstFitAndAChangeOfFitIsTracked()
        {
            var analytics = DispatchProxy.Create<IAnalyticsService, SizeSelectorViewModelTests.AnalyticsRecorder>();
            var vm = new SizingGuideViewModel(analytics);
            var regular = new SizeGuideSwitch { Title = "Regular", Value = "regular" };
            var tall = new SizeGuideSwitch { Title = "Tall", Value = "tall" };

            vm.InitializeSizingGuide(new SizingGuide { Valid = false, Switches = new List<SizeGuideSwitch> { regular } }, "123-456");
            Assert.False(vm.Valid);
            Assert.Null(vm.CurrentSwitch);

            vm.InitializeSizingGuide(new SizingGuide { Valid = true, Switches = new List<SizeGuideSwitch> { regular, tall } }, "123-456");
            Assert.True(vm.Valid);
            Assert.Same(regular, vm.CurrentSwitch);
            Assert.True(regular.Selected);

            vm.CurrentSwitch = tall;
            Assert.False(regular.Selected);
            Assert.True(tall.Selected);
            var events = ((SizeSelectorViewModelTests.AnalyticsRecorder)(object)analytics).Events;
            Assert.Contains(events, e => e.Length > 2 && (string)e[2] == "Tall");
        }
    }
}
