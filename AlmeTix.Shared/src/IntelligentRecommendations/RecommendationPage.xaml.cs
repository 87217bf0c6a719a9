/*
 * Code-behind for a XAML view that restyles its title label from a RecommendationViewModel when
 * the binding context changes, and passes taps on to that view model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Extensions;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public partial class RecommendationPage : ContentView
    {
        public IRecommendationMetrics Metrics { get; } = new RecommendationMetrics();

        public RecommendationPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any other binding context type leaves the label's size and text as they are.
            if (this.BindingContext is RecommendationViewModel vm)
            {
                if (vm.IsEmbeddedNativelyInNext)
                {
                    TitleLabel.FontSize = 14;
                }

                if (vm.HeadingLabelForceTitleCase)
                {
                    // This overwrites the label's current Text in place rather than changing a
                    // binding.
                    TitleLabel.Text = TitleLabel.Text.ToTitleCaseForms();
                }
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (this.BindingContext is RecommendationViewModel vm)
            {
                // Passes false as the drawer layout state.
                vm.DispatchDrawerLayoutStateMessage(false);
            }
        }
    }
}
