using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.Syte;
using AlmeTix.Shared.ViewModels;
using TinyMessenger;

namespace AlmeTix.Shared.VisualSearch
{
    /// <summary>
    /// The photo taken or picked for a visual search, with the objects found in it: the image is
    /// sent to Syte, the objects' labels are mapped to the shop's categories (those without one are
    /// dropped), and choosing an object asks for its results (VisualSearchResultsMessage).
    /// </summary>
    public class VisualSearchSelectionViewModel : BaseViewModel
    {
        private readonly ISytePlpService _sytePlpService;
        private readonly IVisualSearchCategoryService _categoryService;
        private readonly ITinyMessengerHub _messengerHub;
        private IReadOnlyList<SyteVisualSearchObject> _visualSearchObjects = new List<SyteVisualSearchObject>();
        private bool _isLoading;

        public VisualSearchSelectionViewModel(string imageFilePath, VisualSearchSourceType sourceType, ISytePlpService sytePlpService,
            IVisualSearchCategoryService categoryService, ITinyMessengerHub messengerHub)
        {
            ImageFilePath = imageFilePath;
            SourceType = sourceType;
            _sytePlpService = sytePlpService;
            _categoryService = categoryService;
            _messengerHub = messengerHub;
            ScreenName = "Visual Search";
            SelectObjectCommand = new RelayCommand<SyteVisualSearchObject>(SelectObject);
        }

        public string ImageFilePath { get; }

        public VisualSearchSourceType SourceType { get; }

        public IReadOnlyList<SyteVisualSearchObject> VisualSearchObjects
        {
            get => _visualSearchObjects;
            private set
            {
                SetProperty(ref _visualSearchObjects, value);
                OnPropertyChanged(nameof(HasNoRecords));
            }
        }

        public bool HasNoRecords => !IsLoading && VisualSearchObjects.Count == 0;

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                SetProperty(ref _isLoading, value);
                OnPropertyChanged(nameof(HasNoRecords));
            }
        }

        public ICommand SelectObjectCommand { get; }

        public override async Task InitAsync()
        {
            IsLoading = true;
            try
            {
                var imageData = await Task.Run(() => File.ReadAllBytes(ImageFilePath));
                var response = await _sytePlpService.GetVisualSearchObjectsAsync(imageData);
                VisualSearchObjects = _categoryService.ProcessCategoryMappings(response?.Bounds?.ToList() ?? new List<SyteVisualSearchObject>());
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void SelectObject(SyteVisualSearchObject visualSearchObject)
        {
            if (visualSearchObject != null)
            {
                _messengerHub.Publish(new VisualSearchResultsMessage(visualSearchObject));
            }
        }
    }
}
