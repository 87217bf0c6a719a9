/*
 * Shows a contingency screen whose body follows the State of a bound ContingencyViewModel. When
 * the binding context changes, the page moves its PropertyChanged subscription from the old
 * context to the new one and rebuilds the body, and each later State change rebuilds it again.
 * Each rebuild removes the previous ContingencyContentView, then adds a fresh one for the BNA,
 * NationalMourning and StartupFailure states, while every other state, null included, is handed to
 * the contingency mode provider.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace AlmeTix.Shared.Contingency
{
    public partial class ContingencyPage : ContentPage
    {
        private ContentView _currentContent;
        private INotifyPropertyChanged _observedContext;
        /// <summary>
        /// Resolved when the page is built, so the provider must already be registered in
        /// Ioc.Default or construction throws.
        /// </summary>
        private readonly IContingencyModeProvider _contingencyModeProvider = Ioc.Default.GetRequiredService<IContingencyModeProvider>();

        public ContingencyPage()
        {
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Detaching from the old context first stops a replaced view model from still driving
            // this page.
            if (_observedContext != null)
            {
                _observedContext.PropertyChanged -= OnContextPropertyChanged;
            }
            _observedContext = BindingContext as INotifyPropertyChanged;
            if (_observedContext != null)
            {
                _observedContext.PropertyChanged += OnContextPropertyChanged;
            }
            SetContent();
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ContingencyViewModel.State))
            {
                SetContent();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(ContingencyViewModel.State))
            {
                SetContent();
            }
        }

        private void SetContent()
        {
            if (_currentContent != null)
            {
                ContentViewFrame.Children.Remove(_currentContent);
            }

            // A binding context of another type makes this cast throw, while a null context gives
            // a null State and falls to the default branch.
            switch (((ContingencyViewModel)BindingContext)?.State)
            {
                case ContingencyState.WhateverPathWentWrong:
                    _contingencyModeProvider.ShowOrHideIfNeeded();
                    break;
                case ContingencyState.BNA:
                case ContingencyState.NationalMourning:
                case ContingencyState.StartupFailure:
                    _currentContent = new ContingencyContentView();
                    ContentViewFrame.Children.Add(_currentContent);
                    break;
                default:
                    _contingencyModeProvider.ShowOrHideIfNeeded();
                    break;
            }
        }
    }
}
