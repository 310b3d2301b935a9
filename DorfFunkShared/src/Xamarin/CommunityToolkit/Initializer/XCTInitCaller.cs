/*
 * Wraps the Xamarin Community Toolkit's XCT.Init call in the instance method CallInit.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            Xamarin.CommunityToolkit.Helpers.XCT.Init();
        }
    }
}
