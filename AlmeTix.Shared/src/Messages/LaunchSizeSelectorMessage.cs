/*
 * Carries everything a size selector needs over the TinyMessenger hub. That covers the product
 * title, size-guide and favourite state, optional product page, option and find-similar contexts,
 * and callbacks for a chosen size, for adding to the bag and for toggling the favourite heart.
 * Only the two callbacks, the side-button flag, the size-guide flag and the title are required;
 * every other argument defaults to null or false. All message properties are fixed at
 * construction.
 */
using System;
using TinyMessenger;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.SizeSelection;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.Messages
{
    public class LaunchSizeSelectorMessage: ITinyMessage
    {
        public object Sender { get; }

        public ProductPageDetailsViewModel ProductPageDetailsViewModel { get; }

        public ProductItemInfoOptions ProductItemInfoOptions { get; }

        public IFindSimilarItemContext FindSimilarItemContext { get; }

        public Action<ItemInfoOption> SelectedSizeAction { get; }
        public Action<AddToBagOptions> AddToBagAction { get; }
        public bool IsSideAddToBagClicked { get; }

        public bool HasSizeGuide { get; }

        public string ProductTitle { get; }

        /// <summary>
        /// Null when the caller passes nothing, which a receiver can tell apart from an explicit
        /// false.
        /// </summary>
        public bool? IsFavourite { get; }
        public bool? HideFavourite { get; }

        public Action<object> ToggleHeartAction { get; }

        public string ItemCategory { get; }

        public bool ShouldImmediatelyUpdateSize { get; }
        
        public bool IsAvailableForCollectInStore { get; }

        public LaunchSizeSelectorMessage(Action<ItemInfoOption> sizeSelectedAction, Action<AddToBagOptions> addToBagAction, bool isSideAddToBagClicked, bool hasSizeGuide,
            string productTitle, string itemCategory = null, ProductPageDetailsViewModel productPageDetailsViewModel=null,
            ProductItemInfoOptions productItemInfoOptions=null, IFindSimilarItemContext findSimilarItemContext = null, bool? isFavourite = null, bool? hideFavourite = null,
            Action<object> toggleHeartAction = null, bool shouldImmediatelyUpdateSize = false, bool isAvailableForCollectInStore = false)
        {            
            ProductPageDetailsViewModel = productPageDetailsViewModel;
            ProductItemInfoOptions = productItemInfoOptions;
            FindSimilarItemContext = findSimilarItemContext;
            SelectedSizeAction = sizeSelectedAction;
            AddToBagAction = addToBagAction;
            IsSideAddToBagClicked = isSideAddToBagClicked;
            HasSizeGuide = hasSizeGuide;
            ProductTitle = productTitle;
            IsFavourite = isFavourite;
            HideFavourite = hideFavourite;
            ToggleHeartAction = toggleHeartAction;
            ItemCategory = itemCategory;
            ShouldImmediatelyUpdateSize = shouldImmediatelyUpdateSize;
            IsAvailableForCollectInStore = isAvailableForCollectInStore;
        }
        
        /// <summary>
        /// Argument type of AddToBagAction, carrying the side-button flag and the collect-in-store
        /// choice with its branch ID; unlike the message itself, its properties are settable by
        /// whoever invokes the callback.
        /// </summary>
        public class AddToBagOptions
        {
            public bool IsSideAddToBagClicked { get; set; }
            public bool IsCollectInStore { get; set; }
            public string CollectInStoreBranchId { get; set; }
        }
    }
}
