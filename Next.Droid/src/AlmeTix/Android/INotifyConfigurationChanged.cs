using System;
using Android.Content.Res;

namespace AlmeTix.Android
{
    /// <summary>
    /// An activity that tells listeners when its configuration (font scale, orientation...) changes.
    /// </summary>
    public interface INotifyConfigurationChanged
    {
        event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;
    }

    public class ConfigurationChangedEventArgs : EventArgs
    {
        public ConfigurationChangedEventArgs(Configuration configuration)
        {
            Configuration = configuration;
        }

        public Configuration Configuration { get; }
    }
}
