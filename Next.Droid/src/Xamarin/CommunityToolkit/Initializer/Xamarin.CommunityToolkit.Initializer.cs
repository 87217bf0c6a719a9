/*
 * Instance method that runs the community toolkit's XCT.Init call.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit() => Helpers.XCT.Init();
    }
}
