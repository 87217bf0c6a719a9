/*
 * Gives product page views the shared bag, favourites, sharing, ratings, Monetate and brands
 * services, a back command, and initial-load and custom-animation state.
 */
using System;
using System.Windows.Input;
using AlmeTix.Shared.Core;

namespace AlmeTix.Shared.Pdp
{
    public interface IPdpViewContext
    {
        IBagSharedService Bag { get; }

        IFavouritesSharedService Favourites { get; }

        ISharingSharedService Sharing { get; }

        IRatingsSharedService Ratings { get; }

        IMonetateSharedService Monetate { get; }

        IBrandsSharedService Brands { get; }

        ICommand BackCommand { get; }

        /// <summary>
        /// IsInitialLoadComplete is settable beside this event, so code subscribing after the load
        /// can read the flag.
        /// </summary>
        event EventHandler<EventArgs> InitialLoadComplete;

        bool IsInitialLoadComplete { get; set; }

        bool IsCustomFeatureAnimationsActive {get;}

        void CustomFeatureAnimationsComplete();
    }
}
