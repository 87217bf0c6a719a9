/*
 * Xamarin.Forms view whose content comes entirely from its companion XAML markup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.CmsStorefront.MockCostGrid
{
	[Obsolete ("Either remove this, or complete it before merging to develop")]
	public partial class MockCostGrid : ContentView
	{
		public MockCostGrid()
		{
			// Loads the XAML-declared children into this view.
			InitializeComponent();
		}
	}
}
