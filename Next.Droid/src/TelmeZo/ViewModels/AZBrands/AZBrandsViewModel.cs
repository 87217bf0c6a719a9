/*
 * Loads the AZ brands content for TargetUrl through the catalogue provider, marks its "all"
 * category as active, and keeps the result in a change-notifying property. The two selection
 * handlers read that stored content by position and publish a category selection message with the
 * chosen item's URL. InitAsync must have stored content before either handler is called.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelmeZo.Infrastructure;
using TelmeZo.ViewModels;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.AZBrands;
using AlmeTix.Shared.Providers.Interfaces;

namespace TelmeZo.ViewModels.AZBrands
{
    public class AZBrandsViewModel : BaseViewModel
    {
        /// <summary>
        /// Must be set before InitAsync, which passes it to the catalogue provider.
        /// </summary>
        public string TargetUrl { get; set; }

        private readonly ITPCatalogueProvider _catalogueService;
        private BrandsResponse aZBrandsContent;
        public BrandsResponse AZBrandsContent
        {
            get { return aZBrandsContent; }
            set { RaiseAndUpdate(ref aZBrandsContent, value); }
        }

        public AZBrandsViewModel(ITPCatalogueProvider catalogueService)
        {
            _catalogueService = catalogueService;
        }

        public override async Task InitAsync()
        {
            var azBrandsTask = _catalogueService.GetAZBrandsContent(TargetUrl);
            await TaskRunner.RunSafe(azBrandsTask);

            // Result is read only after a completion that is neither faulted nor cancelled,
            // because reading Result of a faulted task would rethrow its exception.
            if (azBrandsTask.IsCompleted && !azBrandsTask.IsFaulted && !azBrandsTask.IsCanceled)
            {
                var res = azBrandsTask?.Result;
                if (res != null)
                {
                    // ToLower makes the match case-insensitive, so "All" also qualifies, and Find
                    // returns the first match. BrandBannerSelected later looks up the active
                    // category.
                    var allDir = res.BrandCategory.Find(bc => bc.Name.ToLower() == "all");
                    if (allDir != null)
                    {
                        allDir.IsActive = true;
                    }

                    AZBrandsContent = res;
                }
            }
        }

        public void CategorySelected(int section, int index)
        {
            // section selects the directory and index selects the label within it;
            // ElementAtOrDefault yields null instead of throwing for an out-of-range position.
            var cat = AZBrandsContent.BrandDirectory.ElementAtOrDefault(section)?.BrandLabels.ElementAtOrDefault(index);
            MessageHub.Current.PublishAsync(new CategorySelectedMessage(cat.ApiUrl, cat.ApiUrl, null, SearchType.Category, null));
        }

        public void BrandBannerSelected(int index)
        {
            var banner = AZBrandsContent.BrandCategory.Find(bc => bc.IsActive).CategoryBanner.ElementAtOrDefault(index);
            MessageHub.Current.PublishAsync(new CategorySelectedMessage(banner.Url, banner.Url, null, SearchType.Category, null));
        }
    }
}
