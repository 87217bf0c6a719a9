/*
 * Shows a row of quick filters that scrolls sideways, as a bindable Xamarin.Forms view. When
 * QuickFilters is given a new list, a callback uses that list and ShowQuickFilterImages to decide
 * whether the view's template selector shows images. The same callback then scrolls back to the
 * start. QuickFilterSelectedCommand is only stored for bindings.
 */
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Controls
{
    public partial class QuickFiltersView : ContentView
    {

        public QuickFiltersView()
        {
            InitializeComponent();
        }

        #region Properties

        //******************************************************************************
        public static readonly BindableProperty ShowQuickFilterImagesProperty = BindableProperty.Create(
            nameof(ShowQuickFilterImages),
            typeof(bool),
            typeof(QuickFiltersView));
        /// <summary>
        /// This is read only when QuickFilters changes, so it must be set before the list for its
        /// value to take effect.
        /// </summary>
        public bool ShowQuickFilterImages
        {
            get => (bool)GetValue(ShowQuickFilterImagesProperty);
            set => SetValue(ShowQuickFilterImagesProperty, value);
        }

        //******************************************************************************
        public static readonly BindableProperty QuickFiltersProperty = BindableProperty.Create(
            nameof(QuickFilters),
            typeof(IReadOnlyList<QuickFilter>),
            typeof(QuickFiltersView),
            propertyChanging: IsRunningPropertyChanged);
        /// <summary>
        /// Runs as a propertyChanging callback, before the new list is stored. A null value does
        /// nothing, leaving UseImages and the scroll position as they were. An empty list has no
        /// filter missing an image, so UseImages simply equals ShowQuickFilterImages. Three filters
        /// with one blank ImageUrl give false. The scroll reset is not awaited and not animated.
        /// </summary>
        private static void IsRunningPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is QuickFiltersView quickFiltersView && newValue is IReadOnlyList<QuickFilter> quickFilterList)
            {
                // Don't use images if any quick filters don't have images, so view will be consistent
                quickFiltersView.TemplateSelector.UseImages = !quickFilterList.Any(x => string.IsNullOrWhiteSpace(x.ImageUrl)) && quickFiltersView.ShowQuickFilterImages;

                // Reset horizontal scroll when new quick filters loaded
                quickFiltersView.QuickFiltersScrollView.ScrollToAsync(0, 0, false);
            }
        }

        public IReadOnlyList<QuickFilter> QuickFilters
        {
            get => (IReadOnlyList<QuickFilter>)GetValue(QuickFiltersProperty);
            set => SetValue(QuickFiltersProperty, value);
        }

        //******************************************************************************
        public static readonly BindableProperty QuickFilterSelectedCommandProperty = BindableProperty.Create(
            nameof(QuickFilterSelectedCommand),
            typeof(System.Windows.Input.ICommand),
            typeof(QuickFiltersView));
        /// <summary>
        /// Held only for bindings, since nothing in this class invokes it.
        /// </summary>
        public System.Windows.Input.ICommand QuickFilterSelectedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(QuickFilterSelectedCommandProperty);
            set => SetValue(QuickFilterSelectedCommandProperty, value);
        }

        #endregion
    }

}
