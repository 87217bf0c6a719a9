using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// Base of the shared view models: change notification, the screen names analytics reads and
    /// the ad unit configured for the screen.
    /// </summary>
    public class BaseViewModel : IBaseViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string ScreenName { get; set; }

        public string PixelScreenName { get; set; }

        public string CurrentAdLoadPosition { get; set; }

        /// <summary>
        /// Empty when there is no app config or no ad unit for ScreenName.
        /// </summary>
        public virtual string GoogleAdUnitId => Ioc.Default.GetService<IClientSession>()?.AppConfig?.GetGoogleAdUnitID(ScreenName) ?? string.Empty;

        public virtual void Init(IDictionary<string, string> navData)
        {
        }

        public virtual Task InitAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task PrepareForRecycle()
        {
            return Task.CompletedTask;
        }

        public virtual Task PrepareForReUse()
        {
            return Task.CompletedTask;
        }

        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the change of the property the expression names, e.g. () => Title.
        /// </summary>
        public void OnPropertyChanged<T>(System.Linq.Expressions.Expression<System.Func<T>> propertyExpression)
        {
            if (propertyExpression?.Body is System.Linq.Expressions.MemberExpression member)
            {
                OnPropertyChanged(member.Member.Name);
            }
        }

        /// <summary>
        /// Raises a change for every public property, so bound views read them all again.
        /// </summary>
        public void RaiseAllPropertiesChanged()
        {
            foreach (var property in GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                OnPropertyChanged(property.Name);
            }
        }

        /// <summary>
        /// Stores the value and raises the change; returns false, raising nothing, when the value
        /// is equal to the one stored.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            return SetProperty(ref field, value, propertyName);
        }
    }
}
