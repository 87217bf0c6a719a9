/*
 * Swaps a single child view inside ContentViewFrame to match the view model's contingency state.
 * The swap runs when the binding context changes or the page raises a property change named State.
 * Each swap removes the previous child, builds the one for the state, gives it the page's binding
 * context and clears the background image.
 */
using System;
using System.Runtime.CompilerServices;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using iOS = Xamarin.Forms.PlatformConfiguration.iOS;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace AlmeTix.Shared.Pages.Contingency
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContingencyPage : BaseContentPage<ContingencyViewModel>
    {
        /// <summary>
        /// Holds the child currently in ContentViewFrame so the next swap can remove it. It is null
        /// until the first swap.
        /// </summary>
        private ContentView _currentContent;
        private readonly IFormsImageProvider _imageProvider;

        public ContingencyPage(IFormsImageProvider imageProvider)
        {
            InitializeComponent();

            // Keeps the page's layout inside the iOS safe area.
            Page.SetUseSafeArea(On<iOS>(), true);

            // Only the update-required view receives this provider.
            _imageProvider = imageProvider;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            SetContent();
            SetImages();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // nameof gives just "State", so any page property change with that name triggers a
            // swap.
            if (propertyName == nameof(ViewModel.State))
            {
                SetContent();
                SetImages();
            }
        }

        private void SetImages()
        {
            BackgroundImageSource = null;
        }

        private void SetContent()
        {
            if (_currentContent != null)
            {
                ContentViewFrame.Children.Remove(_currentContent);
            }
            // Reset on every swap because only Redirection hides the header; without this it would
            // stay hidden after leaving that state.
            HeaderImage.IsVisible = true;

            switch (ViewModel.State)
            {
                case ContingencyState.NoInternet:
                    _currentContent = new NoInternetContentView();
                    break;
                // A contingency forced by the content config shows the outage notice.
                case ContingencyState.ForcedContingency:
                case ContingencyState.FullOutage:
                    _currentContent = new FullOutageContentView();
                    break;
                case ContingencyState.Redirection:
                    _currentContent = new UpdateRequiredContentView(_imageProvider);
                    HeaderImage.IsVisible = false;
                    break;
                default:
                    // Any state without a case throws, and by then the previous child has already
                    // been removed from the frame.
                    throw new NotSupportedException($"Contingency of type '{ViewModel.State}' is not supported.");
            }

            // Sharing the page's binding context lets the child bind to the same view model.
            _currentContent.BindingContext = BindingContext;
            ContentViewFrame.Children.Add(_currentContent);
        }
    }
}
