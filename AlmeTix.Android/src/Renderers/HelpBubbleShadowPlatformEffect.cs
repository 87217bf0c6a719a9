/*
 * Gives the help bubble body and arrow renderers a shadow by raising their elevation while the
 * effect is attached, and drops it to zero when detached. Any other container is left untouched in
 * both cases.
 */
using AlmeTix.Android.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(HelpBubbleShadowPlatformEffect), "HelpBubbleShadowEffect")]

namespace AlmeTix.Android.Renderers
{
    public class HelpBubbleShadowPlatformEffect : PlatformEffect
    {
        /// <summary>
        /// Assigned straight to View.Elevation, which takes pixels, so this value is not scaled by
        /// screen density.
        /// </summary>
        private const float DefaultElevation = 24;

        protected override void OnAttached()
        {
            if (Container is HelpBubbleBodyViewRenderer)
            {
                SetElevation((HelpBubbleBodyViewRenderer)Container, DefaultElevation);
            }
            if (Container is HelpBubbleArrowViewRenderer)
            {
                SetElevation((HelpBubbleArrowViewRenderer)Container, DefaultElevation);
            }
        }

        protected override void OnDetached()
        {
            if (Container is HelpBubbleBodyViewRenderer)
            {
                SetElevation((HelpBubbleBodyViewRenderer)Container, 0);
            }

            if (Container is HelpBubbleArrowViewRenderer)
            {
                SetElevation((HelpBubbleArrowViewRenderer)Container, 0);
            }
        }

        /// <summary>
        /// Shared by both renderer types, since each is a ViewRenderer.
        /// </summary>
        void SetElevation(ViewRenderer renderer, float elevation)
        {
            renderer.Elevation = elevation;
            // Z is elevation plus TranslationZ, so zeroing TranslationZ makes the shadow depth
            // equal exactly the given elevation.
            renderer.TranslationZ = 0;
        }
    }
}
