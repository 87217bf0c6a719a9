/*
 * Loads the department navigation once, works out whether the app shows a sale or clearance mode
 * from those departments, and publishes both as bindable properties. If loading fails, it logs an
 * event and forces the contingency provider into its forced state instead of rethrowing. InitAsync
 * guards against repeat loads, while UpdatePrimaryNavigationAsync refetches unconditionally and
 * leaves the mode unchanged.
 */
using System;
using System.Threading.Tasks;
using TelmeZo.Enumerations;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace TelmeZo.ViewModels
{
    public class PhoneAppViewModel : AppViewModelBase
    {
        private Navigation navigation;

        public Navigation Navigation
        {
            get => navigation;
            private set => RaiseAndUpdate(ref navigation, value);
        }

        private readonly IContingencyModeProvider _contingencyModeProvider;
        private readonly ILoggingProvider _loggingProvider;
        private readonly IClientSession _clientSession;
        private readonly IAppValueProvider _valueProvider;

        public PhoneAppViewModel(IContingencyModeProvider contingencyModeProvider, ILoggingProvider loggingProvider, IClientSession clientSession, IAppValueProvider valueProvider)
        {
            _contingencyModeProvider = contingencyModeProvider;
            _loggingProvider = loggingProvider;
            _clientSession = clientSession;
            _valueProvider = valueProvider;
        }

        /// <summary>
        /// Starts as Clearance until InitAsync runs; after a successful load it becomes None if no
        /// department matches either test.
        /// </summary>
        private SaleClearanceType saleClearanceMode = SaleClearanceType.Clearance;

        public SaleClearanceType SaleClearanceMode
        {
            get => saleClearanceMode;
            private set => RaiseAndUpdate(ref saleClearanceMode, value);
        }

        public override async Task InitAsync()
        {
            // The using block clears IsBusy on every exit path, including the caught exception.
            using (new Busy(this))
            {
                try
                {
                    // Loads only once; if the fetch returns null or has no Departments, Navigation
                    // stays null and the next call tries again.
                    if (Navigation == null)
                    {
                        var nav = await _clientSession.DepartmentDataProvider.GetNavigationAsync();
                        if (nav?.Departments != null)
                        {
                            SaleClearanceType saleClearance = SaleClearanceType.None;
                            // The last matching department wins: for [sale, clearance] the result
                            // is Clearance. Departments matching neither test leave the value
                            // unchanged.
                            foreach (Department department in nav.Departments)
                            {
                                if (department.IsSaleDepartment(_valueProvider.NextUkSaleUrlIdentifiers))
                                {
                                    saleClearance = SaleClearanceType.Sale;
                                }
                                else if (department.IsClearanceDepartment())
                                {
                                    saleClearance = SaleClearanceType.Clearance;
                                }
                            }

                            // The mode is assigned before Navigation, so code reacting to the
                            // Navigation change already reads the new mode.
                            SaleClearanceMode = saleClearance;
                            Navigation = nav;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception ends here; only the origin is logged, not the exception
                    // itself.
                    _loggingProvider.TrackEvent("Publish ContingencyMessage", new System.Collections.Generic.Dictionary<string, string> { { "origin", "PhoneAppViewModel - InitAsync" } });
                    _contingencyModeProvider.ForceState(ContingencyState.ForcedContingency);
                }
            }
        }

        /// <summary>
        /// Has no busy flag, try/catch or null check, so failures reach the caller and a null
        /// result clears Navigation.
        /// </summary>
        public async Task UpdatePrimaryNavigationAsync()
        {
            Navigation = await _clientSession.DepartmentDataProvider.GetNavigationAsync();
        }
    }
}
