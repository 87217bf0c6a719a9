/*
 * Shows one modal page item at a time with a header (title, optional back button, optional link)
 * and a content area. Setting PageItem starts an animated swap: the old header and content fade
 * out over 500 ms, the new item's values are copied into the labels, its content view is built
 * from DataTemplateSelector, then both fade back in. Taps run the current item's back or link
 * command, or CloseCommand.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using AlmeTix.Shared.Extensions;

using Xamarin.Forms;

namespace AlmeTix.Shared.ModalPage
{
    public partial class ModalPageControl : ContentView
    {
        /// <summary>
        /// The callback is registered as propertyChanging, so it runs before the new value is
        /// stored; the handlers use the values passed in rather than reading PageItem.
        /// </summary>
        public static readonly BindableProperty PageItemProperty =
            BindableProperty.Create(nameof(PageItem), typeof(ModalPageItem), typeof(ModalPageControl),
                propertyChanging: (bindable, oldValue, newValue) =>
                    ((ModalPageControl)bindable).PageItemPropertyChanged(oldValue as ModalPageItem, newValue as ModalPageItem));
        public ModalPageItem PageItem
        {
            get => (ModalPageItem)GetValue(PageItemProperty);
            set => SetValue(PageItemProperty, value);
        }

        public static readonly BindableProperty DataTemplateSelectorProperty =
            BindableProperty.Create(nameof(DataTemplateSelector), typeof(DataTemplateSelector), typeof(ModalPageControl));
        public DataTemplateSelector DataTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(DataTemplateSelectorProperty);
            set => SetValue(DataTemplateSelectorProperty, value);
        }

        public static readonly BindableProperty CloseCommandProperty = BindableProperty.Create(nameof(CloseCommand), typeof(ICommand), typeof(ModalPageControl));
        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        public ModalPageControl()
        {
            InitializeComponent();
        }

        void PageItemPropertyChanged(ModalPageItem oldPage, ModalPageItem newPage)
        {
            // The transition is not awaited, so the property setter returns at once while the
            // animation runs.
            PageItemPropertyChangedAsync(oldPage, newPage)
                .FireAndForget(null, nameof(PageItemPropertyChanged));
        }
        async Task PageItemPropertyChangedAsync(ModalPageItem oldPage, ModalPageItem newPage)
        {
            // Both fades run in parallel, so the fade-out takes about 500 ms. It is skipped when
            // there was no previous item.
            if (oldPage != null)
                await Task.WhenAll(
                    Header.FadeTo(0, 500),
                    TabContent.FadeTo(0, 500));

            // With a null new item, the header and content stay at opacity 0 and keep the old
            // texts.
            if (newPage == null)
                return;

            BackButton.IsVisible = newPage.BackCommand != null;
            BackHitTarget.IsVisible = newPage.BackCommand != null;
            TitleLabel.Text = newPage.Title;
            LinkLabel.Text = newPage.LinkText;
            LinkLabel.IsVisible = !string.IsNullOrEmpty(LinkLabel.Text);

            // The content is replaced while it is invisible, before the fade-in.
            UpdateContentFromCurrentItem(newPage);

            await Task.WhenAll(
                Header.FadeTo(1, 500),
                TabContent.FadeTo(1, 500));
        }

        void UpdateContentFromCurrentItem(ModalPageItem currentItem)
        {
            // If there is no selector or it returns no template, the previous content stays and is
            // faded back in.
            var dataTemplate = DataTemplateSelector?.SelectTemplate(currentItem.BindingContext, null);
            if (dataTemplate == null)
                return;

            // The explicit cast throws if the template's root is not a View.
            var content = (View)dataTemplate.CreateContent();
            content.BindingContext = currentItem.BindingContext;
            TabContent.Content = content;
        }

        void BackButton_Tapped(object sender, EventArgs e)
        {
            // PageItem is read at tap time, so the command comes from the item stored now.
            PageItem?.BackCommand?.Execute(null);
        }

        void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            PageItem?.LinkCommand?.Execute(null);
        }

        void CloseButton_OnClicked(object sender, EventArgs e)
        {
            CloseCommand?.Execute(null);
        }
    }
}
