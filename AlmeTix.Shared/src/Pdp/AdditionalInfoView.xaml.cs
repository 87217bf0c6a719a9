/*
 * Lets file URLs load in the web view and hands every other navigation to the bound view model's
 * navigate command instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.Pdp
{
    public partial class AdditionalInfoView : ContentView
    {
        public AdditionalInfoView()
        {
            InitializeComponent();
        }

        void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Finish if info is a file
            if (e.Url.StartsWith("file", StringComparison.Ordinal))
            {
                return;
            }

            // Cancelling before the view model check means a non-file URL never loads here, even
            // when no matching view model is bound.
            e.Cancel = true;
			if (BindingContext is AdditionalInfoComponentViewModel viewModel)
			{ 
                viewModel.NavigateCommand.Execute(e.Url);
			}
		}
    }
}
