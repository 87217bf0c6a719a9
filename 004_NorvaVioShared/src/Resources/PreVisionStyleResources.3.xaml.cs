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
		}
	}
}
