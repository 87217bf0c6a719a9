using Xamarin.Forms;

namespace NorvaVio.Shared.Resources
{
	public partial class PreVisionStyleResources : ResourceDictionary
	{
	}
}
