// Stand-in for the background service's Contract.SwapMouseButtonsLib library (handedness).
namespace Contract.SwapMouseButtonsLib
{
    public class SwapMouseButtons { }
    public class SwapMouseButtonsClient { }
}
