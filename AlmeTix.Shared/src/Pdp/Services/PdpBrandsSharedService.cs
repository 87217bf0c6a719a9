using System.ComponentModel;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Pdp.Services
{
    /// <summary>
    /// The premium brand of the lead style, if the app styles that brand's page as its own.
    /// </summary>
    public class PdpBrandsSharedService : ObservableObject, IBrandsSharedService
    {
        private readonly IPdpContext _context;
        private readonly IAppValueProvider _valueProvider;

        public PdpBrandsSharedService(IPdpContext context, IAppValueProvider valueProvider)
        {
            _context = context;
            _valueProvider = valueProvider;
            _context.PropertyChanged += OnContextPropertyChanged;
        }

        public PremiumBrandDefinition PremiumBrand
        {
            get
            {
                var brand = _context.LeadStyle?.Brand?.ToLowerInvariant();
                return brand != null && _valueProvider.PdpPremiumBrands != null && _valueProvider.PdpPremiumBrands.TryGetValue(brand, out var definition)
                    ? definition
                    : null;
            }
        }

        public bool HasPremiumBrand => PremiumBrand != null;

        public bool IsOverridden => HasPremiumBrand;

        public string PrimaryColor => null;

        public string ContrastColor => null;

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPdpContext.LeadStyle))
            {
                OnPropertyChanged(nameof(PremiumBrand));
                OnPropertyChanged(nameof(HasPremiumBrand));
                OnPropertyChanged(nameof(IsOverridden));
            }
        }
    }
}
