/*
 * Exposes the product's premium brand definition and a HasPremiumBrand flag, with style overrides
 * and change notifications.
 */
using AlmeTix.Shared.Core;
using System.ComponentModel;

namespace AlmeTix.Shared.Pdp
{
    public interface IBrandsSharedService : INotifyPropertyChanged, IOverrideStyle
    {
        PremiumBrandDefinition PremiumBrand { get; }
        bool HasPremiumBrand { get; }
    }
}
