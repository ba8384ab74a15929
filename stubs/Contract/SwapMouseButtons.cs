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
        /// A copy of the device's stored handedness, or null when none is stored.
        /// </summary>
        public SwapMouseButtons GetByDeviceHandle(long handle)
        {
            lock (Store.Sync)
            {
                SwapMouseButtons objStored = Store.For(handle).SwapMouseButtons;
                return objStored == null ? null : new SwapMouseButtons { RightHandedMouse = objStored.RightHandedMouse };
            }
        }

        public void Dispose()
        {
        }
    }
}
