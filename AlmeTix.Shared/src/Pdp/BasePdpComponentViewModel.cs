using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.ObjectModel;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Base of the product page components: each follows the page context's changes through
    /// OnContextPropertyChanged and says whether it is shown.
    /// </summary>
    public abstract class BasePdpComponentViewModel : ObservableObject, IComponentViewModel
    {
        protected BasePdpComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider)
        {
            Context = context;
            LoggingProvider = loggingProvider;
            if (Context != null)
            {
                Context.PropertyChanged += OnContextPropertyChanged;
            }
        }

        protected IPdpContext Context { get; }

        protected ILoggingProvider LoggingProvider { get; }

        /// <summary>
        /// The page's shared services (bag, favourites, sharing...).
        /// </summary>
        public IPdpViewContext Shared => Context;

        public virtual bool IsVisible => true;

        public virtual bool IsAbsolutePositioned => false;

        public virtual bool IsStackedLeftInLandscape => false;

        public virtual IEnumerable<IComponentViewModel> AbsoluteComponentViewModels => Enumerable.Empty<IComponentViewModel>();

        public virtual Task InitAsync() => Task.CompletedTask;

        public virtual Task OnHostAppearingAsync() => Task.CompletedTask;

        public virtual Task OnHostDisappearingAsync() => Task.CompletedTask;

        protected virtual void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
