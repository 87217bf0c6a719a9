/*
 * Builds and manages a popup's list of e-voucher design choices for a picker whose colours each
 * carry media. LoadDesigns must run first: it keeps the colours and turns each one with a media
 * item into an option with an image URL, marking the currently chosen colour. Selecting an option
 * updates which one is selected and refreshes the confirm button. Confirming maps the selected
 * option back to its colour by item number and hands it to the listener, then either adds to bag
 * or closes the popup, depending on an app setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;

namespace AlmeTix.Shared.Evouchers
{
    public class EvoucherDesignSelectorViewModel : BaseViewModel, IHasTitle
    {
        private readonly IAnalyticsService _analytics;
        private readonly IPdpImageSetService _imageSetService;
        private readonly IAppValueProvider _valueProvider;
        /// <summary>
        /// Set once a confirm starts in add-to-bag mode, so later confirm calls return early
        /// instead of adding again.
        /// </summary>
        private bool _addingToBag;
        /// <summary>
        /// Kept from LoadDesigns so ConfirmSelection can find the colour behind the selected
        /// option.
        /// </summary>
        private IReadOnlyList<CustomColor> _colors;
        private IReadOnlyList<EvoucherDesignOption> _designOptions;
        private Thickness _safeAreaPadding;

        public EvoucherDesignSelectorViewModel(
            IAnalyticsService analytics,
            IPdpImageSetService imageSetService,
            IAppValueProvider valueProvider)
        {
            _analytics = analytics;
            _imageSetService = imageSetService;
            _valueProvider = valueProvider;
        }

        public string Title => string.Empty;

        public bool IsSideAddToBagClicked { get; set; }

        public IEvoucherDesignSelectorListener EvoucherDesignSelectorListener { get; set; }

        public IReadOnlyList<EvoucherDesignOption> DesignOptions
        {
            get => _designOptions;
            set
            {
                _designOptions = value;
                OnPropertyChanged(nameof(DesignOptions));
            }
        }

        public bool ConfirmButtonEnabled => CanConfirm();

        public Thickness SafeAreaPadding
        {
            get => _safeAreaPadding;
            set
            {
                _safeAreaPadding = value;
                OnPropertyChanged(nameof(SafeAreaPadding));
            }
        }

        /// <summary>
        /// Each command property builds a new RelayCommand every time it is read.
        /// </summary>
        public ICommand ClosePopupCommand =>
            new RelayCommand(() => EvoucherDesignSelectorListener?.ClosePopup());

        public ICommand ConfirmCommand =>
            new RelayCommand(ConfirmSelection, CanConfirm);

        public ICommand SelectionChangedCommand =>
            new RelayCommand<EvoucherDesignOption>(selectedDesignOption => SelectionChanged(selectedDesignOption));

        public void LoadDesigns(
            IReadOnlyList<CustomColor> colors,
            CustomColor selectedColor,
            string selectedItemNumber)
        {
            var regularImageUrlFormat = string.Empty;
            // On success, the first zoom thumbnail URL of the selected colour supplies the folder
            // that every option's image URL reuses.
            Uri.TryCreate(
                _imageSetService.GenerateZoomThumbnailImageUrls(selectedColor).FirstOrDefault(),
                UriKind.Absolute,
                out var defaultImageUrl);

            if (defaultImageUrl != null)
            {
                // Keeps the scheme, host and every path segment except the file name; for a path
                // of /a/b/c.jpg, the segments are "/", "a/", "b/" and "c.jpg", so the result ends
                // in "/a/b/".
                regularImageUrlFormat = defaultImageUrl.GetLeftPart(UriPartial.Authority) +
                                        string.Join("", defaultImageUrl.Segments, 0, defaultImageUrl.Segments.Length - 1);
            }

            _colors = colors;

            var options = new List<EvoucherDesignOption>();
            foreach (var color in _colors)
            {
                // Colours with no media item are skipped and get no option.
                var firstOrDefault = color.Media?.MediaItems?.FirstOrDefault();
                if (firstOrDefault != null)
                {
                    var imageUrl = regularImageUrlFormat;
                    if (string.IsNullOrEmpty(imageUrl))
                    {
                        // With no base folder, the media file name is used as a format string,
                        // with "shotview" filling its placeholder.
                        imageUrl = string.Format(firstOrDefault.FileName, "shotview");
                    }
                    else
                    {
                        // Parse the filename from the given URL.
                        if (Uri.TryCreate(
                            firstOrDefault.FileName,
                            UriKind.Absolute,
                            out var uri))
                        {
                            // Appends only the last segment of the media URL, so with the base
                            // above and media ending in d.jpg the result ends in "/a/b/d.jpg"; if
                            // the file name is not an absolute URL, the bare base folder is used.
                            imageUrl += uri.Segments.Last();
                        }
                    }

                    var option = new EvoucherDesignOption
                    {
                        ItemNumber = color.RawItemNumber,
                        IsSelected = color == selectedColor,
                        ImageUrl = imageUrl
                    };

                    options.Add(option);
                }
            }

            DesignOptions = options;
        }

        private void SelectionChanged(EvoucherDesignOption selectedDesignOption)
        {
            foreach (var option in DesignOptions)
            {
                // Only the option equal to the argument stays selected; every other option is
                // cleared.
                option.IsSelected = option == selectedDesignOption;
            }

            OnPropertyChanged(nameof(ConfirmButtonEnabled));
            // Raising this makes bindings read the property again and get a new command, whose
            // CanConfirm now sees the new selection.
            OnPropertyChanged(nameof(ConfirmCommand));
        }

        private bool CanConfirm()
        {
            return DesignOptions.Any(x => x.IsSelected);
        }

        private void ConfirmSelection()
        {
            if (_valueProvider.EvoucherAddToBagOnOptionSelections)
            {
                if (_addingToBag)
                {
                    return;
                }

                _addingToBag = true;
            }

            var selectedOption = DesignOptions.FirstOrDefault(x => x.IsSelected);
            // Options and colours are matched by raw item number, the value copied into ItemNumber
            // in LoadDesigns.
            var selectedColor = _colors.FirstOrDefault(x => x.RawItemNumber == selectedOption.ItemNumber);
            EvoucherDesignSelectorListener?.ConfirmSelection(selectedColor);

            // The setting is read again here to choose between adding to bag and closing the
            // popup.
            if (_valueProvider.EvoucherAddToBagOnOptionSelections)
            {
                EvoucherDesignSelectorListener?.AddToBag(IsSideAddToBagClicked);
            }
            else
            {
                EvoucherDesignSelectorListener?.ClosePopup();
            }
        }
    }
}
