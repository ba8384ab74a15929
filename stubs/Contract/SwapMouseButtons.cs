// Stand-in for the background service's Contract.SwapMouseButtonsLib library (handedness).
using System;

namespace Contract.SwapMouseButtonsLib
{
    using Contract.Common;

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
        /// A copy of the device's stored handedness; with none stored, the system's primary
        /// button setting (swapped buttons mean a left-handed mouse).
        /// </summary>
        public SwapMouseButtons GetByDeviceHandle(long handle)
        {
            lock (Store.Sync)
            {
                SwapMouseButtons objStored = Store.For(handle).SwapMouseButtons;
                return new SwapMouseButtons { RightHandedMouse = objStored?.RightHandedMouse ?? !System.Windows.Forms.SystemInformation.MouseButtonsSwapped };
            }
        }

        public void Dispose()
        {
        }
    }
}
