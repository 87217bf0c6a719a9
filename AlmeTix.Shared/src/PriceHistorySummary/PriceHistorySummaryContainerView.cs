/*
 * Overlay that shows a price-history summary when Summary is set and hides itself when closed.
 * When the "SaleEventService" feature is active, the inner view comes from the view provider;
 * otherwise it is an empty ContentView. Either way it is bound to a private view model whose close
 * command runs Close. Close hides the overlay, clears Summary and then runs the externally bound
 * CloseCommand.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.PriceHistorySummary
{
    public class PriceHistorySummaryContainerView : ContentView
    {
        /// <summary>
        /// Services are resolved from the default container during field initialisation, so they
        /// must be registered before this view is created.
        /// </summary>
        private readonly IFormsViewProvider _formsViewProvider = Ioc.Default.GetRequiredService<IFormsViewProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly PriceHistorySummaryViewModel _summaryViewModel;

        public PriceHistorySummaryDetails Summary
        {
            get => (PriceHistorySummaryDetails)GetValue(SummaryProperty);
            set => SetValue(SummaryProperty, value);
        }

        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        public PriceHistorySummaryContainerView()
        {
            _summaryViewModel = new PriceHistorySummaryViewModel
            {
                CloseCommand = new RelayCommand(Close)
            };

            if (_featureService.IsFeatureActive("SaleEventService"))
            {
                // The view provider maps the view-model type to its view.
                Content = _formsViewProvider.CreateView(typeof(PriceHistorySummaryViewModel));
            }
            else
            {
                Content = new ContentView();
            }

            Content.BindingContext = _summaryViewModel;

            // Starts hidden and disabled. With CascadeInputTransparent false, children can still
            // receive input even though this container is input-transparent.
            IsEnabled = false;
            IsVisible = false;
            InputTransparent = true;
            CascadeInputTransparent = false;
        }

        /// <summary>
        /// Hides first, then notifies the owner through the bindable CloseCommand if one is bound.
        /// </summary>
        private void Close()
        {
            HideSummary();
            CloseCommand?.Execute(null);
        }

        private void ShowSummary()
        {
            // Clearing Summary during HideSummary also fires the change callback; this early
            // return keeps the overlay hidden in that case.
            if(Summary is null)
            {
                return;
            }

            _summaryViewModel.PriceHistoryItems = Summary.PriceHistoryItems;
            IsVisible = true;
            IsEnabled = true;
        }

        private void HideSummary()
        {
            IsVisible = false;
            IsEnabled = false;
            // With the two-way binding, this null is also pushed back to the bound source.
            Summary = null;
        }

        /// <summary>
        /// Every change to Summary goes to ShowSummary, which shows the overlay for non-null
        /// values.
        /// </summary>
        public static readonly BindableProperty SummaryProperty =
            BindableProperty.Create(
                nameof(Summary),
                typeof(PriceHistorySummaryDetails),
                typeof(PriceHistorySummaryContainerView),
                default(PriceHistorySummaryDetails),
                BindingMode.TwoWay,
                propertyChanged: (bindable, value, newValue) =>
                {
                    if (bindable is PriceHistorySummaryContainerView summaryContainerView)
                    {
                        summaryContainerView.ShowSummary();
                    }
                });

        public static readonly BindableProperty CloseCommandProperty =
            BindableProperty.Create(
                nameof(CloseCommand),
                typeof(ICommand),
                typeof(PriceHistorySummaryContainerView));
    }
}
