using System;
using System.Collections.Generic;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.ObjectModel;

namespace AlmeTix.Shared.CollectInStore
{
    /// <summary>
    /// One store of the collect-in-store results: name, distance, opening message, whether it
    /// has the item, its address lines (shown on demand) and the reserve button.
    /// </summary>
    public class StoreDetailsRow : ObservableObject
    {
        private bool _storeDetailsVisible;
        private string _accessibilityLabel;

        public StoreDetailsRow(string branchId, Action<string> addToBag, string storeName, bool isStockAvailable, bool isClosingSoon,
            string openingMessage, string closingSoonMessage, double distance, IReadOnlyList<string> storeDetails)
        {
            BranchId = branchId;
            StoreName = storeName;
            IsStockAvailable = isStockAvailable;
            IsClosingSoon = isClosingSoon;
            OpeningMessage = openingMessage;
            ClosingSoonMessage = closingSoonMessage;
            Distance = distance;
            StoreDetails = storeDetails;
            AddToBagCommand = new RelayCommand(() => addToBag?.Invoke(BranchId));
            ShowStoreDetailsCommand = new RelayCommand(() => StoreDetailsVisible = true);
            HideStoreDetailsCommand = new RelayCommand(() => StoreDetailsVisible = false);
        }

        public string BranchId { get; }
        public string StoreName { get; }
        public bool IsStockAvailable { get; }
        public bool IsClosingSoon { get; }
        public string OpeningMessage { get; }
        public string ClosingSoonMessage { get; }
        public double Distance { get; }
        public IReadOnlyList<string> StoreDetails { get; }

        public bool StoreDetailsVisible
        {
            get => _storeDetailsVisible;
            set => SetProperty(ref _storeDetailsVisible, value);
        }

        public string AccessibilityLabel
        {
            get => _accessibilityLabel;
            set => SetProperty(ref _accessibilityLabel, value);
        }

        public ICommand AddToBagCommand { get; }
        public ICommand ShowStoreDetailsCommand { get; }
        public ICommand HideStoreDetailsCommand { get; }
    }
}
