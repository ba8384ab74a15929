// Stand-in for the background service's Contract.KeymappingsLib library (keymaps of other devices).
using System;

namespace Contract.KeymappingsLib
{
    /// <summary>
    /// A keymap of another device.
    /// </summary>
    public class Keymapping
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A button of a layer (IsHyperShift), named by its button key.
    /// </summary>
    public class ButtonKeyAssignment
    {
        public string ButtonKey { get; set; }

        public bool IsHyperShift { get; set; }
    }
}
