/*
 * Builds in code the view tree for one recommendation tile: a tappable outer grid holding a grey
 * card with a scaled image, a translated caption and a "View More" button. Each markup extension
 * value (static resources, translations, dynamic font sizes and a reference to the element named
 * Root) is resolved by giving the extension a service provider built for that one call. That
 * provider joins the chain of target objects, from the element being set up out to the root, with
 * the parentValues array, the shared name scope and a fixed set of XML namespace prefixes. The
 * root gets its name scope before any value is resolved, and children are attached from the inside
 * out before the root is returned.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using AlmeTix.Shared.Forms.MarkupExtensions;

namespace AlmeTix.Shared.IntelligentRecommendations
{
    public partial class RecommendationPage : ContentView
    {
        private sealed partial class th
        {
            /// <summary>
            /// Each call creates a new tree and a new name scope, so no element is shared between
            /// tiles; the root Grid is returned typed as object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                NameScope nameScope = new NameScope();
                Grid root = new Grid();
                NameScope.SetNameScope(root, nameScope);
                Grid grid = new Grid();
                StackLayout stackLayout = new StackLayout();
                Grid imageWrapper = new Grid();
                Grid imageFrame = new Grid();
                RecommendationImage recommendationImage = new RecommendationImage();
                Label label = new Label();
                Button button = new Button();

                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // ItemSelectedCommand is looked up on the tile's binding context, and the "." path
                // below passes that context itself as the parameter, so the tapped item reaches
                // the command.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemSelectedCommand"));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                root.GestureRecognizers.Add(tapGestureRecognizer);

                // Target chains list the element being configured first, then its ancestors out to
                // the root; the first entry is what the value is for, and the rest give the path
                // searched for resources and names.
                object[] gridTargets = new object[] { grid, root };
                grid.Margin = new Thickness(8d, 0d, 8d, 20d);
                grid.BackgroundColor = (Color)ProvideStaticResource("Grey100Color", gridTargets, VisualElement.BackgroundColorProperty, nameScope, 99, 21);
                // The width is read from Metrics.ImageWidth on whatever the Root reference
                // resolves to, not from the item the tile is bound to.
                grid.SetBinding(VisualElement.WidthRequestProperty, new Binding("Metrics.ImageWidth", source: ProvideRootReference(gridTargets, nameScope, 100, 21)));

                stackLayout.VerticalOptions = LayoutOptions.Center;
                stackLayout.Spacing = 12d;

                imageFrame.HorizontalOptions = LayoutOptions.Center;
                imageFrame.BackgroundColor = Color.White;
                imageFrame.Padding = new Thickness(4d);

                // This chain is six deep because the image sits inside the frame, wrapper, stack
                // layout, grid and root.
                object[] imageTargets = new object[] { recommendationImage, imageFrame, imageWrapper, stackLayout, grid, root };
                object heightSource = ProvideRootReference(imageTargets, nameScope, 113, 37);
                // The target property is Binding's Converter property info rather than a bindable
                // property, because the resource feeds a binding; height and width each do their
                // own Root lookup and converter lookup.
                IValueConverter heightConverter = (IValueConverter)ProvideStaticResource("ScaledValueConverter", imageTargets, typeof(Binding).GetRuntimeProperty("Converter"), nameScope, 113, 37);
                recommendationImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("Metrics.ImageHeight", converter: heightConverter, source: heightSource));
                object widthSource = ProvideRootReference(imageTargets, nameScope, 114, 37);
                IValueConverter widthConverter = (IValueConverter)ProvideStaticResource("ScaledValueConverter", imageTargets, typeof(Binding).GetRuntimeProperty("Converter"), nameScope, 114, 37);
                recommendationImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("Metrics.ImageWidth", converter: widthConverter, source: widthSource));
                // With no source given, ImageUrl binds to the tile's own binding context, unlike
                // the two Metrics bindings above.
                recommendationImage.SetBinding(RecommendationImage.RecommendationImageSourceProperty, new Binding("ImageUrl"));
                imageFrame.Children.Add(recommendationImage);
                imageWrapper.Children.Add(imageFrame);
                stackLayout.Children.Add(imageWrapper);

                object[] labelTargets = new object[] { label, stackLayout, grid, root };
                label.Margin = new Thickness(5d, 0d);
                label.HorizontalOptions = LayoutOptions.Center;
                label.HorizontalTextAlignment = TextAlignment.Center;
                DynamicFontSizeExtension fontSizeMedium = new DynamicFontSizeExtension { Size = 9d };
                // DynamicFontSizeExtension yields a BindingBase, so the font size is bound and can
                // change later, while the font family below is resolved once and assigned.
                label.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<BindingBase>)fontSizeMedium).ProvideValue(CreateServiceProvider(labelTargets, Label.FontSizeProperty, nameScope, 123, 29)));
                label.FontFamily = (string)ProvideStaticResource("FontMedium", labelTargets, Label.FontFamilyProperty, nameScope, 124, 29);
                TranslateExtension similarTitle = new TranslateExtension { Text = "Looking for something similar?" };
                // TranslateExtension yields a plain string that is set once; the text does not
                // follow any later change of the translation.
                label.SetValue(Label.TextProperty, ((IMarkupExtension<string>)similarTitle).ProvideValue(CreateServiceProvider(labelTargets, Label.TextProperty, nameScope, 125, 29)));
                stackLayout.Children.Add(label);

                object[] buttonTargets = new object[] { button, stackLayout, grid, root };
                // The button has no command; making it input-transparent lets taps reach the
                // root's gesture recognizer, so tapping it runs the same ItemSelectedCommand as
                // tapping the rest of the tile.
                button.InputTransparent = true;
                button.Padding = new Thickness(10d, 3d);
                button.HeightRequest = 24d;
                button.CornerRadius = 12;
                button.BorderWidth = 1d;
                button.HorizontalOptions = LayoutOptions.Center;
                button.BorderColor = (Color)ProvideStaticResource("SecondaryMainColor", buttonTargets, Button.BorderColorProperty, nameScope, 134, 29);
                button.BackgroundColor = (Color)ProvideStaticResource("BackgroundPaperColor", buttonTargets, VisualElement.BackgroundColorProperty, nameScope, 135, 29);
                DynamicFontSizeExtension fontSizeExtraSmall = new DynamicFontSizeExtension { Size = 10d };
                button.SetBinding(Button.FontSizeProperty, ((IMarkupExtension<BindingBase>)fontSizeExtraSmall).ProvideValue(CreateServiceProvider(buttonTargets, Button.FontSizeProperty, nameScope, 136, 29)));
                button.FontFamily = (string)ProvideStaticResource("FontBold", buttonTargets, Button.FontFamilyProperty, nameScope, 137, 29);
                button.TextColor = (Color)ProvideStaticResource("SecondaryMainColor", buttonTargets, Button.TextColorProperty, nameScope, 138, 29);
                TranslateExtension viewMoreTitle = new TranslateExtension { Text = "View More" };
                button.SetValue(Button.TextProperty, ((IMarkupExtension<string>)viewMoreTitle).ProvideValue(CreateServiceProvider(buttonTargets, Button.TextProperty, nameScope, 139, 29)));
                stackLayout.Children.Add(button);

                grid.Children.Add(stackLayout);
                root.Children.Add(grid);
                return root;
            }

            /// <summary>
            /// Callers cast the result to the type they expect, so a resource under this key of a
            /// different type fails with an InvalidCastException at that cast.
            /// </summary>
            private object ProvideStaticResource(string key, object[] targets, object targetProperty, INameScope nameScope, int lineNumber, int linePosition)
            {
                StaticResourceExtension extension = new StaticResourceExtension { Key = key };
                return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(targets, targetProperty, nameScope, lineNumber, linePosition));
            }

            /// <summary>
            /// The target property is Binding's Source property info because every result from here
            /// is used as a binding source.
            /// </summary>
            private object ProvideRootReference(object[] targets, INameScope nameScope, int lineNumber, int linePosition)
            {
                ReferenceExtension extension = new ReferenceExtension { Name = "Root" };
                return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(targets, typeof(Binding).GetRuntimeProperty("Source"), nameScope, lineNumber, linePosition));
            }

            /// <summary>
            /// The provider is rebuilt on every call, so each extension sees only the target chain
            /// and position it was given.
            /// </summary>
            private IServiceProvider CreateServiceProvider(object[] targets, object targetProperty, INameScope nameScope, int lineNumber, int linePosition)
            {
                // The caller's targets come first and parentValues after them; for the six-entry
                // image chain with three parent values, values has nine entries, with the image at
                // index 0.
                object[] values = new object[targets.Length + parentValues.Length];
                Array.Copy(targets, 0, values, 0, targets.Length);
                Array.Copy(parentValues, 0, values, targets.Length, parentValues.Length);
                // The same object serves as both value target provider and reference provider, so
                // a name lookup walks the same chain as the target.
                SimpleValueTargetProvider valueTargetProvider = new SimpleValueTargetProvider(values, targetProperty, nameScope);

                // These prefixes let the type resolver map prefixed type names in extension values
                // to namespaces.
                XmlNamespaceResolver namespaceResolver = new XmlNamespaceResolver();
                namespaceResolver.Add("", "http://xamarin.com/schemas/2014/forms");
                namespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                namespaceResolver.Add("m", "clr-namespace:AlmeTix.Shared.Forms.MarkupExtensions");
                namespaceResolver.Add("rel", "http://xamarin.com/schemas/2014/forms");
                namespaceResolver.Add("controls", "clr-namespace:AlmeTix.Shared.Controls;assembly=AlmeTix.Shared");
                namespaceResolver.Add("intelligentRecommendations", "clr-namespace:AlmeTix.Shared.IntelligentRecommendations;assembly=AlmeTix.Shared");
                namespaceResolver.Add("effects", "clr-namespace:AlmeTix.Shared.Effects;assembly=AlmeTix.Shared");

                XamlServiceProvider serviceProvider = new XamlServiceProvider();
                serviceProvider.Add(typeof(IProvideValueTarget), valueTargetProvider);
                serviceProvider.Add(typeof(IReferenceProvider), valueTargetProvider);
                // The assembly holding this class is passed for prefixes whose mapping names no
                // assembly, such as m.
                serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(RecommendationPage.th).GetTypeInfo().Assembly));
                // The position values go only into this line info, which an extension can read
                // when it reports a failure.
                serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(lineNumber, linePosition)));
                return serviceProvider;
            }
        }
    }
}
