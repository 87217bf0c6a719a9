/*
 * A platform effect that gives a view a white rounded background with a 2-pixel border. It takes
 * the radius and border colour from attached properties read through RoundedBorderRoutingEffect.
 * It targets the native control, or the container when there is no control. The drawable is
 * rebuilt when the corner-radius property changes, and exceptions during attach and detach are
 * swallowed.
 */
using System;
using System.ComponentModel;
using Android.Graphics.Drawables;
using Android.Views;
using AlmeTix.Shared.Effects;
using Xamarin.Forms.Platform.Android;
using Xamarin.Essentials;
using Color = Xamarin.Forms.Color;

[assembly: Xamarin.Forms.ExportEffect(typeof(AlmeTix.Android.Effects.RoundedBorderEffect), "RoundedBorderEffect")]

namespace AlmeTix.Android.Effects
{
    public class RoundedBorderEffect : PlatformEffect
    {
        private View View
        {
            get
            {
                return Control ?? Container;
            }
        }

        protected override void OnAttached()
        {
            try
            {
                SetCornerRadius();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        protected override void OnDetached()
        {
            try
            {
                // On detach, the outline provider is set back to follow the background.
                View.OutlineProvider = ViewOutlineProvider.Background;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
        {
            // Only a corner-radius change redraws; a border-colour change alone does not.
            if (args.PropertyName == RoundedBorderRoutingEffect.CornerRadiusProperty.PropertyName)
            {
                SetCornerRadius();
            }
        }

        private void PrepareContainer()
        {
            View.ClipToOutline = true;
        }

        private void SetCornerRadius()
        {
            var glDrawable = new GradientDrawable();
            glDrawable.SetColor(Color.White.ToAndroid());

            // The radius is given in dp, and multiplying by density gives pixels: 8 at density 2.5
            // gives 20.
            glDrawable.SetCornerRadius((float)(RoundedBorderRoutingEffect.GetCornerRadius(Element) * GetDensity()));
            glDrawable.SetStroke(2, RoundedBorderRoutingEffect.GetBorderColour(Element).ToAndroid());
            View.Background = glDrawable;
        }

        private static double GetDensity()
        {
            return DeviceDisplay.MainDisplayInfo.Density;
        }
    }
}
