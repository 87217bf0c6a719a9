/*
 * Builds the view in code: styles, item templates and a selector that picks the template for the
 * bound item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        public MultiTeaserView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Content is set last, after the selector and its templates exist.
        /// </summary>
        private void InitializeComponent()
        {
            Teaser = this;

            Resources.Add("PercentageValueConverter", new PercentageListValueConverter());

            var callToActionStyle = new Style(typeof(Label));
            callToActionStyle.Setters.Add(new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Underline });
            callToActionStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            callToActionStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            Resources.Add("CallToActionStyle", callToActionStyle);

            var teaserTitleLabelStyle = new Style(typeof(Label));
            teaserTitleLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = Application.Current.Resources["FontMedium"] });
            teaserTitleLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            teaserTitleLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Application.Current.Resources["PrimaryTextColor"] });
            teaserTitleLabelStyle.Setters.Add(new Setter { Property = Label.MaxLinesProperty, Value = 2 });
            teaserTitleLabelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation });
            Resources.Add("TeaserTitleLabelStyle", teaserTitleLabelStyle);

            var imageWithOverlayTemplate = new DataTemplate(LoadImageWithOverlayTemplate);
            Resources.Add("ImageWithOverlayDataTemplate", imageWithOverlayTemplate);

            var imageWithFooterTemplate = new DataTemplate(LoadImageWithFooterTemplate);
            Resources.Add("ImageWithFooterDataTemplate", imageWithFooterTemplate);

            var textStackedTemplate = new DataTemplate(LoadTextStackedTemplate);
            Resources.Add("TextStackedTemplate", textStackedTemplate);

            var imageTextStackedTemplate = new DataTemplate(LoadImageTextStackedTemplate);
            Resources.Add("ImageTextStackedTemplate", imageTextStackedTemplate);

            var stackedTemplate = new DataTemplate(LoadStackedTemplate);
            Resources.Add("StackedTemplate", stackedTemplate);

            var horizontalTemplate = new DataTemplate(LoadHorizontalTemplate);
            Resources.Add("HorizontalTemplate", horizontalTemplate);

            var mediaTemplate = new DataTemplate(LoadMediaTemplate);
            Resources.Add("MediaTemplate", mediaTemplate);

            var imageTextTemplate = new DataTemplate(LoadImageTextTemplate);
            Resources.Add("ImageTextTemplate", imageTextTemplate);

            var swipeableTemplate = new DataTemplate(LoadSwipeableTemplate);
            Resources.Add("SwipeableTemplate", swipeableTemplate);

            var overlaySwipeableTemplate = new DataTemplate(LoadOverlaySwipeableTemplate);
            Resources.Add("OverlaySwipeableTemplate", overlaySwipeableTemplate);

            var templateSelector = new MultiTeaserDataTemplateSelector
            {
                StackedTemplate = stackedTemplate,
                HorizontalTemplate = horizontalTemplate,
                HorizontalMediaDataTemplate = mediaTemplate,
                ImageTextStackDataTemplate = imageTextTemplate,
                SwipeableTemplate = swipeableTemplate,
                OverlaySwipeableTemplate = overlaySwipeableTemplate
            };
            Resources.Add("MultiTeaserDataTemplateSelector", templateSelector);

            var content = new TemplatedContentView();
            content.SetBinding(VisualElement.BackgroundColorProperty, "BackgroundColor");
            content.SetBinding(TemplatedContentView.ItemProperty, ".");
            content.ItemTemplateSelector = templateSelector;

            Content = content;
        }
    }
}
