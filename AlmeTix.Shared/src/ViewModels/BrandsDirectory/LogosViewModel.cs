using System;
using System.Collections.Generic;
using System.Windows.Input;
using AlmeTix.Shared.Models.AZBrands;
using Xamarin.Forms;

namespace AlmeTix.Shared.ViewModels.BrandsDirectory
{
    /// <summary>
    /// The brand banners of the active category; a tapped banner opens its Url.
    /// </summary>
    public class LogosViewModel : BaseViewModel
    {
        private IReadOnlyList<BrandBannerModel> _logos;

        public LogosViewModel(Action<string> selectBrand)
        {
            LogoSelectedCommand = new Command<BrandBannerModel>(logo => selectBrand(logo?.Url));
        }

        public IReadOnlyList<BrandBannerModel> Logos
        {
            get => _logos;
            set => SetProperty(ref _logos, value);
        }

        public ICommand LogoSelectedCommand { get; }
    }
}
