/*
 * Turns each multi-teaser item into a media view bound to the item, whose tap sends that item to
 * the nearest ancestor MultiTeaserViewModel's ItemTappedCommand.
 */
using System.Reactive;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsStorefront.Teaser;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public partial class MultiTeaserView : ContentView
    {
        private static DataTemplate CreateTeaserTemplate()
        {
            // The factory runs once per realized item, so each view gets its own tap recognizer.
            return new DataTemplate(() =>
            {
                var mediaView = new TeaserMediaView();
                mediaView.SetBinding(TeaserMediaView.ModuleItemProperty, ".");

                var tapGesture = new TapGestureRecognizer();
                // The item's binding context is the item itself, so the command is found by
                // walking up to an ancestor whose binding context is a MultiTeaserViewModel.
                tapGesture.SetBinding(
                    TapGestureRecognizer.CommandProperty,
                    new Binding(
                        "ItemTappedCommand",
                        source: new RelativeBindingSource(
                            RelativeBindingSourceMode.FindAncestorBindingContext,
                            typeof(MultiTeaserViewModel))));
                // Passes the tapped item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                mediaView.GestureRecognizers.Add(tapGesture);
                return mediaView;
            });
        }
    }
}
