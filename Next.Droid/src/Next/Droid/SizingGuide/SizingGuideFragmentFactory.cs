/*
 * Builds the fragment that shows a sizing guide. When the EnhancedSizingGuide feature is active,
 * the result goes into a shared SizingGuideViewModel hosted in a Forms container fragment.
 * Otherwise it goes into the native SizingGuideFragment's own view model. Both paths are
 * constructed through the injected service provider.
 */
using System;
using Android.Content;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.SizingGuide;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.SizingGuide;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.SizingGuide;

namespace Next.Droid.SizingGuide
{
    public class SizingGuideFragmentFactory : ISizingGuideFragmentFactory
    {
        private readonly IFeatureService _featureService;
        private readonly IFragmentProvider _fragmentProvider;
        private readonly IServiceProvider _serviceProvider;

        public SizingGuideFragmentFactory(IFeatureService featureService, IFragmentProvider fragmentProvider, IServiceProvider serviceProvider)
        {
            _featureService = featureService;
            _fragmentProvider = fragmentProvider;
            _serviceProvider = serviceProvider;
        }

        public Fragment GetSizingGuideFragment(AlmeTix.Shared.Models.SizeGuide.SizingGuide result, string itemNumber, bool error)
        {
            if (_featureService.IsFeatureActive("EnhancedSizingGuide"))
            {
                var sizingGuideViewModel = _serviceProvider.Construct<SizingGuideViewModel>();
                // The caller's result object is changed in place, so Valid reflects the error flag
                // for anything else holding it.
                result.Valid = !error;
                sizingGuideViewModel.InitializeSizingGuide(result, itemNumber);
                // The second argument is true only when the AndroidTabBar feature is off.
                return _serviceProvider.Construct<Fragments.ProductPage.FormsContainerFragment<ISizingGuideViewModel>> (sizingGuideViewModel, !_featureService.IsFeatureActive("AndroidTabBar"), _fragmentProvider, _featureService);
            }
            // This path stores the error flag on the fragment rather than on the result, and
            // initialises the view model without the item number.
            var fragment = _serviceProvider.Construct<SizingGuideFragment> ();
            fragment.Error = error;

            fragment.ViewModel.InitializeSizingGuide(result);
            return fragment;

        } 
    }
}
