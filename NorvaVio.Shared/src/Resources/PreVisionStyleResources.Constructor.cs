using NorvaVio.Shared.ColorPopup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NorvaVio.Shared.Resources
{
	public partial class PreVisionStyleResources : ResourceDictionary
	{
		/// <summary>
		/// Builds the dictionary from its paired XAML before any template lookup.
		/// </summary>
		public PreVisionStyleResources()
		{
			InitializeComponent();
			// The colour popup names this selector; the plain and offer rows are built in code.
			Add("ColorPopupDataTemplateSelector", new ColorPopupDataTemplateSelector
			{
				ColorTemplate = new DataTemplate(LoadDataTemplate),
				BrandedMarkdownColorTemplate = new DataTemplate(new ColorPopupTemplateLoader { parentValues = new object[] { this } }.LoadDataTemplate),
				SaleColorTemplate = (DataTemplate)this["ColorSpotTemplate"]
			});
		}
	}
}
