/*
 * Turns the legal warning logos of the context's active color into a read-only list of logo view
 * models for the product page. The list is built once in InitAsync and rebuilt whenever the
 * context reports an ActiveColor change. IsVisible is derived from the list's count, so the
 * component hides itself when there are no logos.
 */
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Pdp
{
    public class LogosComponentViewModel : BasePdpComponentViewModel
    {
        /// <summary>
        /// Starts empty rather than null, so IsVisible can read Count before InitAsync runs and
        /// reports false.
        /// </summary>
        private IReadOnlyList<LogoViewModel> _logos = System.Array.Empty<LogoViewModel>();
        public IReadOnlyList<LogoViewModel> Logos
        {
            get => _logos;
            private set
            {
                // IsVisible is computed from Logos and has no setter of its own, so its change is
                // raised here, only when SetProperty reports that Logos changed.
                if (this.SetProperty(ref _logos, value))
                {
                    OnPropertyChanged(nameof(IsVisible));
                }
            }
        }

        public override bool IsVisible => Logos.Count > 0;

        public LogosComponentViewModel(IPdpContext context, 
                                       ILoggingProvider loggingProvider) : base(context, loggingProvider)
        {
        }

        public override Task InitAsync()
        {
            UpdateLogos();
            return Task.CompletedTask;
        }

        protected override void OnContextPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Other context property changes are ignored, because only the active color
                // decides the logos.
                case nameof(IPdpContext.ActiveColor):
                    UpdateLogos();
                    break;
            }
        }

        private void UpdateLogos()
        {
            // A missing active color clears the list, which hides the component.
            if (Context.ActiveColor != null)
            {
                // A null logo collection is treated as empty instead of failing in Select.
                var logos = Context.ActiveColor.LegalWarningLogos ?? Enumerable.Empty<LegalWarningLogo>();
                Logos = logos.Select(x => new LogoViewModel(x)).ToList();
            }
            else
            {
                Logos = System.Array.Empty<LogoViewModel>();
            }
        }
    }

    /// <summary>
    /// Maps either a Logo or a LegalWarningLogo to the same image URL and description pair for
    /// binding.
    /// </summary>
    public class LogoViewModel
    {
        public string ImageUrl { get; }

        public string Description { get; }

        public LogoViewModel(Logo logo)
        {
            ImageUrl = logo.Img;
            Description = logo.Description;
        }

        public LogoViewModel(LegalWarningLogo logo)
        {
            ImageUrl = logo.Img;
            Description = logo.Description;
        }
    }
}
