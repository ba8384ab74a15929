// Stand-in for the background service's Contract.SwapMouseButtonsLib library (handedness).
using System;

namespace Contract.SwapMouseButtonsLib
{
    /// <summary>
    /// Handedness of a mouse.
    /// </summary>
    public class SwapMouseButtons
    {
        public bool RightHandedMouse { get; set; }
    }

    /// <summary>
    /// Reads a device's handedness.
    /// </summary>
    public class SwapMouseButtonsClient : IDisposable
    {
        /// <summary>
        /// The device's handedness. Nothing here writes one, so it is the system's primary button
        /// setting (swapped buttons mean a left-handed mouse).
        /// </summary>
        public SwapMouseButtons GetByDeviceHandle(long handle)
        {
            return new SwapMouseButtons { RightHandedMouse = !System.Windows.Forms.SystemInformation.MouseButtonsSwapped };
        }

        public void Dispose()
        {
        }
    }
}
