/*
 * Lets web view URLs starting with "file" load in place, and cancels any other navigation, handing
 * its URL to the bound view model's navigate command.
 */
using System;

using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Pdp;

using Xamarin.Forms;

namespace NorvaVio.Shared.Pdp
{
    public partial class EnhancedDescriptionView : ContentView
    {
        public EnhancedDescriptionView()
        {
            InitializeComponent();
        }

        void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Ordinal, case-sensitive check, so a URL beginning "File" is cancelled too.
            if (!e.Url.StartsWith("file", StringComparison.Ordinal))
            {
                e.Cancel = true;
                (BindingContext as EnhancedDescriptionComponentViewModel)?.NavigateCommand.Execute(e.Url);
            }
        }
    }
}
