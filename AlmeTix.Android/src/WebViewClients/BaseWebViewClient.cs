/*
 * The base class for the app's web view clients. It holds state that owners and subclasses share
 * (a pending TargetUrl and three flags) and five events built on Xamarin.Forms WeakEventManager,
 * which keeps weak references to handlers. Subclasses raise the events through the protected On*
 * methods. OnContentLoaded is public, so outside code can raise ContentLoaded as well.
 */
using System;
using Android.Graphics;
using Android.Webkit;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Constants;
using AlmeTix.Shared;
using AlmeTix.Shared.CustomEvents;
using AlmeTix.Shared.Providers;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace AlmeTix.Android.WebViewClients
{
    public class BaseWebViewClient : WebViewClient
    {
        protected ITranslationProvider TranslationProvider { get; } = Ioc.Default.GetRequiredService<ITranslationProvider>();
        /// <summary>
        /// CanGoBackChanged has its own manager because its handlers take BoolEventArgs; the other
        /// four events share the manager below.
        /// </summary>
        private readonly Xamarin.Forms.WeakEventManager _boolEventManager = new Xamarin.Forms.WeakEventManager();
        /// <summary>
        /// Handlers are keyed by event name. The accessors without an explicit name rely on the
        /// manager's CallerMemberName default, which supplies the event's name, and that name
        /// matches the nameof used in each HandleEvent call.
        /// </summary>
        private readonly Xamarin.Forms.WeakEventManager _eventManager = new Xamarin.Forms.WeakEventManager();

        /// <summary>
        /// ZendeskWebViewClient loads this address after the first page finishes, then clears it.
        /// </summary>
        public string TargetUrl { get; set; }
        public bool WorkFlowComplete { get; set; }
        public bool ReaderCalled { get; set; }
        public bool DomContentLoaded { get; set; }

        public event EventHandler<BoolEventArgs> CanGoBackChanged
        {
            add
            {
                _boolEventManager.AddEventHandler(value, nameof(CanGoBackChanged));
            }
            remove
            {
                _boolEventManager.RemoveEventHandler(value, nameof(CanGoBackChanged));
            }
        }

        public event EventHandler PageLoaded
        {
            add
            {
                _eventManager.AddEventHandler(value);
            }
            remove
            {
                _eventManager.RemoveEventHandler(value);
            }
        }

        public event EventHandler PageFinished
        {
            add
            {
                _eventManager.AddEventHandler(value);
            }
            remove
            {
                _eventManager.RemoveEventHandler(value);
            }
        }

        public event EventHandler FragmentClosedRequested
        {
            add
            {
                _eventManager.AddEventHandler(value);
            }
            remove
            {
                _eventManager.RemoveEventHandler(value);
            }
        }

        public event EventHandler ContentLoaded
        {
            add
            {
                _eventManager.AddEventHandler(value);
            }
            remove
            {
                _eventManager.RemoveEventHandler(value);
            }
        }

        protected void OnCanGoBackChanged(bool canGoBack)
        {
            // Subscribers get the new back-navigation state in the BoolEventArgs value.
            _boolEventManager.HandleEvent(this, new BoolEventArgs(canGoBack), nameof(CanGoBackChanged));
        }

        protected void OnPageFinished()
        {
            _eventManager.HandleEvent(this, EventArgs.Empty, nameof(PageFinished));
        }

        protected void OnPageLoaded()
        {
            _eventManager.HandleEvent(this, EventArgs.Empty, nameof(PageLoaded));
        }

        protected void OnFragmentClosedRequested()
        {
            _eventManager.HandleEvent(this, EventArgs.Empty, nameof(FragmentClosedRequested));
        }

        /// <summary>
        /// Public, unlike the other raisers, so code outside the class hierarchy can raise
        /// ContentLoaded.
        /// </summary>
        public void OnContentLoaded()
        {
            _eventManager.HandleEvent(this, EventArgs.Empty, nameof(ContentLoaded));
        }
    }
}
