/*
 * Base for helpers that scale sizes for text and non-text elements, with subclasses supplying the
 * two scalers. A text size change notifies bindings on Text through PropertyChanged and also fires
 * TextSizeChanged through a weak event manager. The nested scaler's string indexer lets a binding
 * pass a size as text.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace AlmeTix.Shared.Forms
{
    public abstract class BaseDynamicTypeHelper : INotifyPropertyChanged, IDynamicTypeHelper
    {
        protected BaseDynamicTypeHelper()
        {
        }

        public abstract BaseScaler Text { get; }
        public abstract BaseScaler NonText { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Holds TextSizeChanged subscribers weakly, so subscribing does not by itself keep them
        /// alive.
        /// </summary>
        private readonly WeakEventManager _weakEventManager = new WeakEventManager();

        public event EventHandler TextSizeChanged
        {
            add => _weakEventManager.AddEventHandler(value, nameof(TextSizeChanged));
            remove => _weakEventManager.RemoveEventHandler(value, nameof(TextSizeChanged));
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaiseTextSizeChanged()
        {
            RaisePropertyChanged(nameof(Text));
            _weakEventManager.HandleEvent(this, EventArgs.Empty, nameof(TextSizeChanged));
        }

        public double ScaleText(double size)
        {
            return Text.Scale(size);
        }

        public double ScaleNonText(double size)
        {
            return NonText.Scale(size);
        }

        public abstract class BaseScaler
        {
            protected BaseScaler() { }
            public abstract double Scale(double size);

            /// <summary>
            /// An unparsable string yields 16 without scaling, while "12" returns Scale(12).
            /// </summary>
            public double this[string stringSize] =>
                double.TryParse(stringSize, out var size) ? Scale(size) : 16;
        }
    }
}
