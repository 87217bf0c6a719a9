/*
 * Gives BorderedEntry controls on Android a white rectangle background with a corner radius scaled
 * by display density, a 1 dp stroke and 12 dp horizontal padding. OnElementChanged builds the
 * drawable and keeps it in _drawable. OnElementPropertyChanged then changes that same object in
 * place when IsErrored, CornerRadius or BorderColor change. It therefore depends on
 * OnElementChanged having created the drawable while Control existed.
 */
using Android.Content;
using Android.Graphics.Drawables;
using AlmeTix.Shared.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Resource = AlmeTix.Android.Resource;

[assembly: ExportRenderer(typeof(BorderedEntry), typeof(AlmeTix.Android.Renderers.BorderedEntryRenderer))]

namespace AlmeTix.Android.Renderers
{
    public class BorderedEntryRenderer : EntryRenderer
    {
        /// <summary>
        /// Shared by both overrides: it is created on element change, and property updates change
        /// it rather than replace it.
        /// </summary>
        private GradientDrawable _drawable;

        public BorderedEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // Pixels per dp. At density 2.625 a CornerRadius of 8 becomes (int)21.0 = 21 px,
                // and the 1 dp stroke becomes (int)2.625 = 2 px.
                var d = DeviceDisplay.MainDisplayInfo.Density;
                // Both gradient stops are the same white, so the gradient renders as a solid white
                // fill.
                var colorSecondary = new int[] {
                    AndroidX.Core.Content.Resources.ResourcesCompat.GetColor(Resources, Resource.Color.White, null),
                    AndroidX.Core.Content.Resources.ResourcesCompat.GetColor(Resources, Resource.Color.White, null)
                };

                _drawable = new GradientDrawable();
                _drawable.SetShape(ShapeType.Rectangle);
                _drawable.SetColors(colorSecondary);

                // For any other Entry the background stays a plain white rectangle with no stroke
                // or rounding.
                if (e.NewElement is BorderedEntry newElement)
                {
                    _drawable.SetCornerRadius((int)(newElement.CornerRadius * d));
                    _drawable.SetStroke((int)(1 * d), newElement.BorderColor.ToAndroid());
                }
                
                Control.SetBackground(_drawable);
                Control.SetPaddingRelative((int)(12 * d), 0, (int)(12 * d), 0);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs changedProperty)
        {
            base.OnElementPropertyChanged(sender, changedProperty);
            if (!(sender is BorderedEntry element))
            {
                return;
            }
            
            if (Control == null)
            {
                return;
            }
            if (changedProperty.PropertyName == nameof(BorderedEntry.IsErrored))
            {
                var color = element.IsErrored ? element.BorderErrorColor.ToAndroid() : element.BorderColor.ToAndroid();
                // An errored element uses BorderErrorColor, otherwise BorderColor; the stroke
                // width is recomputed from the current density.
                _drawable.SetStroke((int)(1 * DeviceDisplay.MainDisplayInfo.Density), color);
            }
            else if (changedProperty.PropertyName ==
                     nameof(BorderedEntry.CornerRadius))
            {
                _drawable.SetCornerRadius((int)(element.CornerRadius * DeviceDisplay.MainDisplayInfo.Density));
            }
            else if (changedProperty.PropertyName ==
                     nameof(BorderedEntry.BorderColor))
            {
                // Writes BorderColor whatever the value of IsErrored.
                _drawable.SetStroke((int)(1 * DeviceDisplay.MainDisplayInfo.Density), element.BorderColor.ToAndroid());
            }
        }
    }
}
