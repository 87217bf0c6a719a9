using System.ComponentModel;
using System.Linq;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Shows the product page's components: each component view model gets the view the Forms view
    /// provider has registered for its type. Stacked components scroll; absolute-positioned ones
    /// (and the absolute components a component holds) lie over it, where their own AbsoluteLayout
    /// bounds put them. In landscape the
    /// components stacked left go in a column of their own.
    /// </summary>
    public class PdpComponentHostPage : ContentPage
    {
        private readonly IFormsViewProvider _formsViewProvider;
        private readonly StackLayout _leftStack = new StackLayout { Spacing = 0 };
        private readonly StackLayout _stack = new StackLayout { Spacing = 0 };
        private readonly AbsoluteLayout _overlay = new AbsoluteLayout { InputTransparent = true, CascadeInputTransparent = false };
        private readonly ColumnDefinition _leftColumn = new ColumnDefinition { Width = 0 };
        private PdpComponentHostViewModel _viewModel;

        public PdpComponentHostPage(IFormsViewProvider formsViewProvider)
        {
            _formsViewProvider = formsViewProvider;

            var columns = new Grid { ColumnSpacing = 0, ColumnDefinitions = { _leftColumn, new ColumnDefinition() } };
            columns.Children.Add(_leftStack, 0, 0);
            columns.Children.Add(_stack, 1, 0);
            var scrollView = new ScrollView { Content = columns };
            scrollView.Scrolled += (s, e) =>
            {
                if (_viewModel != null)
                {
                    _viewModel.ScrollPosY = e.ScrollY;
                }
            };

            Content = new Grid { Children = { scrollView, _overlay } };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _viewModel = BindingContext as PdpComponentHostViewModel;
            if (_viewModel == null)
            {
                return;
            }

            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            ShowComponents();
            _viewModel.InitAsync().FireAndForget();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel?.OnAppearingAsync().FireAndForget();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel?.OnDisappearingAsync().FireAndForget();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (_viewModel != null && width > 0 && height > 0 && _viewModel.IsLandscape != width > height)
            {
                _viewModel.IsLandscape = width > height;
                ShowComponents();
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PdpComponentHostViewModel.ComponentViewModels))
            {
                Device.BeginInvokeOnMainThread(ShowComponents);
            }
        }

        private void ShowComponents()
        {
            _leftStack.Children.Clear();
            _stack.Children.Clear();
            _overlay.Children.Clear();
            var isLandscape = _viewModel?.IsLandscape == true;
            _leftColumn.Width = isLandscape ? new GridLength(1, GridUnitType.Star) : new GridLength(0);

            foreach (var component in _viewModel?.ComponentViewModels ?? Enumerable.Empty<IComponentViewModel>())
            {
                var target = component.IsAbsolutePositioned ? (Layout<View>)_overlay
                    : isLandscape && component.IsStackedLeftInLandscape ? _leftStack
                    : _stack;
                target.Children.Add(CreateView(component));
                foreach (var absoluteComponent in component.AbsoluteComponentViewModels)
                {
                    _overlay.Children.Add(CreateView(absoluteComponent));
                }
            }
        }

        private View CreateView(IComponentViewModel component)
        {
            var view = _formsViewProvider.CreateView(component.GetType());
            view.BindingContext = component;
            view.SetBinding(IsVisibleProperty, nameof(IComponentViewModel.IsVisible));
            return view;
        }
    }
}
