/*
 * Reports system font-scale changes to the shared dynamic-type layer. It also supplies two
 * scalers. Text sizes pass through unchanged, while non-text sizes are multiplied by the current
 * font scale. Change notices come from the activity that is current when the helper is built, and
 * only if that activity implements INotifyConfigurationChanged; otherwise the helper never raises
 * a change.
 */
using AlmeTix.Shared.Forms;
using Android.Runtime;
using Xamarin.Essentials;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using AlmeTix.Android;

namespace Next.Droid.Helpers
{
    public class DynamicTypeHelper : BaseDynamicTypeHelper
    {
        /// <summary>
        /// Starts at 0, so the first configuration event with any real font scale counts as a
        /// change.
        /// </summary>
        private float _previousFontScale;

        public override BaseScaler Text { get; } = new TextScaler();

        public override BaseScaler NonText { get; } = new NonTextScaler();

        public DynamicTypeHelper()
        {
            var notifyActivityConfigurationChange = Xamarin.Essentials.Platform.CurrentActivity as INotifyConfigurationChanged;
            if (notifyActivityConfigurationChange != null)
            {
                notifyActivityConfigurationChange.ConfigurationChanged += Activity_ConfigurationChanged;
            }
        }

        private void Activity_ConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            // Configuration changes that leave the font scale alone, such as a rotation, raise
            // nothing.
            if (e.Configuration.FontScale != _previousFontScale)
            {
                _previousFontScale = e.Configuration.FontScale;
                RaiseTextSizeChanged();
            }
        }

        public class TextScaler : BaseDynamicTypeHelper.BaseScaler
        {
            public override double Scale(double size)
            {
                // Text is returned unscaled.
                return size;
            }
        }

        public class NonTextScaler : BaseDynamicTypeHelper.BaseScaler
        {
            public override double Scale(double size)
            {
                // For example, a size of 16 at font scale 1.25 becomes 20. With no current
                // activity or configuration, the size is returned unchanged.
                return Xamarin.Essentials.Platform.CurrentActivity
                    ?.Resources
                    ?.Configuration
                    ?.FontScale is float fontScale
                        ? fontScale * size
                        : size;
            }
        }
    }
}
