/*
 * Shows disclaimer HTML in a web view and turns its terms and privacy links into bound commands.
 * Any navigation whose URL contains either marker runs the matching command, if one is bound and
 * allows it, and is then cancelled, so the page stays put. Other URLs navigate normally. TermsText
 * is copied into the inherited HtmlText whenever it changes or the binding context changes, with
 * '#' removed on Android.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class DisclaimerWebView : AutoWebView
    {
        /// <summary>
        /// Each command runs only when CanExecute accepts its own paired parameter property.
        /// </summary>
        public static readonly BindableProperty TermsCommandProperty = BindableProperty.Create(nameof(TermsCommand),
                                                                                               typeof(ICommand),
                                                                                               typeof(DisclaimerWebView),
                                                                                               null,
                                                                                               BindingMode.OneWay);

        public static readonly BindableProperty TermsCommandParameterProperty = BindableProperty.Create(nameof(TermsCommandParameter),
                                                                                               typeof(object),
                                                                                               typeof(DisclaimerWebView),
                                                                                               null,
                                                                                               BindingMode.OneWay);

        public static readonly BindableProperty PrivacyCommandProperty = BindableProperty.Create(nameof(PrivacyCommand),
                                                                                               typeof(ICommand),
                                                                                               typeof(DisclaimerWebView),
                                                                                               null,
                                                                                               BindingMode.OneWay);

        public static readonly BindableProperty PrivacyCommandParameterProperty = BindableProperty.Create(nameof(PrivacyCommandParameter),
                                                                                               typeof(object),
                                                                                               typeof(DisclaimerWebView),
                                                                                               null,
                                                                                               BindingMode.OneWay);
        
        /// <summary>
        /// The change callback pushes new text into HtmlText at once, rather than waiting for a
        /// binding context change.
        /// </summary>
        public static readonly BindableProperty TermsTextProperty = BindableProperty.Create(nameof(TermsText),
                                                                         typeof(string),
                                                                         typeof(DisclaimerWebView),
                                                                         null,
                                                                         BindingMode.OneWay,
                                                                         propertyChanged: OnTextPropertyChanged);

        /// <summary>
        /// Markers are matched as case-sensitive substrings anywhere in the URL. The terms marker
        /// is tested first, so a URL containing both runs only the terms command.
        /// </summary>
        private const string TermsConditionsLink = "TERMS";
        private const string PrivacyPolicyLink = "PRIVACY";

        public DisclaimerWebView()
        {
            // Attached for the lifetime of the control, so every navigation passes through the
            // handler.
            Navigating += DisclaimerWebView_Navigating;
        }

        private void DisclaimerWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            if (e.Url.Contains(TermsConditionsLink))
            {
                if (TermsCommand != null && TermsCommand.CanExecute(TermsCommandParameter))
                {
                    TermsCommand.Execute(TermsCommandParameter);
                }

                // Cancelled even when no command is bound or CanExecute refuses, so a terms link
                // never loads a page.
                CancelWebViewNavigation(e);
            }
            else if (e.Url.Contains(PrivacyPolicyLink))
            {
                if (PrivacyCommand != null && PrivacyCommand.CanExecute(PrivacyCommandParameter))
                {
                    PrivacyCommand.Execute(PrivacyCommandParameter);
                }

                CancelWebViewNavigation(e);
            }
        }

        private static void CancelWebViewNavigation(WebNavigatingEventArgs webNavigatingEventArgs) =>
           webNavigatingEventArgs.Cancel = true;


        /// <summary>
        /// Both callers check IsAllTextPresent first, so TermsText is non-empty here. On Android
        /// every '#' is removed, so "a#b" becomes "ab"; other platforms get the text unchanged.
        /// </summary>
        private void UpdateText()
        {
            HtmlText = DeviceInfo.Platform == DevicePlatform.Android ? 
                        TermsText.Replace("#", "") : TermsText;
        }

        private bool IsAllTextPresent()
        {
            return !string.IsNullOrEmpty(TermsText);
        }

        public ICommand TermsCommand
        {
            get => (ICommand)GetValue(TermsCommandProperty);
            set => SetValue(TermsCommandProperty, value);
        }

        public object TermsCommandParameter
        {
            get => GetValue(TermsCommandParameterProperty);
            set => SetValue(TermsCommandParameterProperty, value);
        }
        
        public ICommand PrivacyCommand
        {
            get => (ICommand)GetValue(PrivacyCommandProperty);
            set => SetValue(PrivacyCommandProperty, value);
        }

        public object PrivacyCommandParameter
        {
            get => GetValue(PrivacyCommandParameterProperty);
            set => SetValue(PrivacyCommandParameterProperty, value);
        }

        public string TermsText
        {
            get => (string)GetValue(TermsTextProperty);
            set => SetValue(TermsTextProperty, value);
        }

        /// <summary>
        /// Null or empty text is ignored, so clearing TermsText leaves the previous HtmlText in
        /// place.
        /// </summary>
        public static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is DisclaimerWebView disclaimerHtmlView && disclaimerHtmlView.IsAllTextPresent())
            {
                disclaimerHtmlView.UpdateText();
            }
        }

        /// <summary>
        /// Re-applies the current text after a binding context change, as long as it is non-empty.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (IsAllTextPresent())
            {
                UpdateText();
            }
        }
    }
}
