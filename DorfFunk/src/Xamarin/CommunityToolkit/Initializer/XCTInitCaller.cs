/*
 * Runs the Community Toolkit's XCT.Init from an instance method so callers can start it through
 * this class.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    /// <summary>
    /// Initializes the Community Toolkit in the Android project.
    /// </summary>
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            XCT.Init();
        }
    }
}
