/*
 * Calls XCT.Init through one instance method and keeps no state.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
  using Helpers;

  internal sealed class XCTInitCaller
  {
    public void CallInit()
    {
      XCT.Init();
    }
  }
}
